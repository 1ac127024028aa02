/// <summary>
/// The scene NetworkController leaves for. status starts at 0, so neither value is 0.
/// </summary>
public enum STATUS {
	STATUS_TITLE = 1,
	STATUS_CLEAR = 2,
}
