/// <summary>
/// Parameterless void callback type, visible only inside this assembly.
/// </summary>
internal delegate void deleUpdate();
