/*
 * Switches an Animator between states purely by setting named bool parameters: each method raises
 * the flag for one action and lowers the flags for states it leaves, and each End or return method
 * lowers its action flag and raises Standard_Flug. Nothing here clears a flag on its own, so
 * callers must pair starts with their ends; Falter, Collapse and NimdaDead also raise Frinch_Flug,
 * which ReflectStart and the Switch methods lower. Start and Update do nothing.
 */
using UnityEngine;

public class NImdaAnimation : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before any method runs, since every method writes to it directly.
    /// </summary>
    public Animator Nimda_Animator;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Standard()
    {
        Nimda_Animator.SetBool("Standard_Flug", true);
        // Lowering Entry_Flug moves the animator from its entry state to standing.
        Nimda_Animator.SetBool("Entry_Flug", false);
    }

    public void ReflectStart()
    {
        Nimda_Animator.SetBool("Reflect_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
        // A reflect also lowers the Frinch_Flug raised by Falter, Collapse or NimdaDead.
        Nimda_Animator.SetBool("Frinch_Flug", false);
        Nimda_Animator.SetBool("Razer_Flug", false);
        Nimda_Animator.SetBool("Normal_Flug", false);
    }

    public void RazerBeam()
    {
        Nimda_Animator.SetBool("Razer_Flug", true);
        Nimda_Animator.SetBool("Reflect_Flug", false);
    }

    public void Threat()
    {
        Nimda_Animator.SetBool("Threat_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
        Nimda_Animator.SetBool("HitRush_Flug", false);
    }

    public void Rush()
    {
        Nimda_Animator.SetBool("Rush_Flug", true);
        Nimda_Animator.SetBool("Threat_Flug", false);
        Nimda_Animator.SetBool("Tolnade_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", false);
        Nimda_Animator.SetBool("Reflect_Flug", false);
        Nimda_Animator.SetBool("Razer_Flug", false);
        Nimda_Animator.SetBool("Shock_Flug", false);
        // Tail_Flug, Rotate_Flug, Move_Flug and HitRush_Flug are not touched, so a rush started
        // during those leaves them raised.
        Nimda_Animator.SetBool("Normal_Flug", false);
    }

    public void Rotate(float angfloat) 
    {
        Nimda_Animator.SetBool("Rotate_Flug", true);
        // The caller's angle passes unchanged into the Angle float parameter.
        Nimda_Animator.SetFloat("Angle", angfloat);
        Nimda_Animator.SetBool("Standard_Flug", false);
    }

    public void TailAttack()
    {
        Nimda_Animator.SetBool("Tail_Flug", true);
        // Lowering Rotate_Flug ends the rotation as the tail attack starts.
        Nimda_Animator.SetBool("Rotate_Flug", false);
    }

    public void ShockWave()
    {
        Nimda_Animator.SetBool("Shock_Flug", true);
        Nimda_Animator.SetBool("Tail_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", false);
        Nimda_Animator.SetBool("Tolnade_Flug", false);
    }

    public void Tolnade()
    {
        Nimda_Animator.SetBool("Tolnade_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
    }

    public void Move()
    {
        Nimda_Animator.SetBool("Move_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
    }

    public void Normal() 
    {
        Nimda_Animator.SetBool("Normal_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
    }

    public void Falter()
    {
        Nimda_Animator.SetBool("Falter_Flug", true);
        // Both Falter_Flug and Frinch_Flug go up; FalterSwitch lowers both, while returnFalter
        // lowers only Falter_Flug and raises Standard_Flug.
        Nimda_Animator.SetBool("Frinch_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
        Nimda_Animator.SetBool("Rush_Flug", false);
        Nimda_Animator.SetBool("Reflect_Flug", false);
        Nimda_Animator.SetBool("Razer_Flug", false);
        Nimda_Animator.SetBool("Threat_Flug", false);
        Nimda_Animator.SetBool("Tolnade_Flug", false);
        Nimda_Animator.SetBool("Shock_Flug", false);
        Nimda_Animator.SetBool("Normal_Flug", false);
        Nimda_Animator.SetBool("HitRush_Flug", false);
    }

    public void NimdaDead()
    {
        Nimda_Animator.SetBool("Dead_Flug", true);
        Nimda_Animator.SetBool("Frinch_Flug", true);
        // Falter_Flug and Collapse_Flug are lowered too, so death can replace either; Tolnade,
        // Shock and HitRush flags are not touched.
        Nimda_Animator.SetBool("Falter_Flug", false);
        Nimda_Animator.SetBool("Collapse_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", false);
        Nimda_Animator.SetBool("Rush_Flug", false);
        Nimda_Animator.SetBool("Reflect_Flug", false);
        Nimda_Animator.SetBool("Razer_Flug", false);
        Nimda_Animator.SetBool("Threat_Flug", false);
        Nimda_Animator.SetBool("Normal_Flug", false);
    }

    public void Collapse()
    {
        Nimda_Animator.SetBool("Collapse_Flug", true);
        Nimda_Animator.SetBool("Frinch_Flug", true);
        Nimda_Animator.SetBool("Standard_Flug", false);
        Nimda_Animator.SetBool("Rush_Flug", false);
        Nimda_Animator.SetBool("Reflect_Flug", false);
        Nimda_Animator.SetBool("Razer_Flug", false);
        Nimda_Animator.SetBool("Threat_Flug", false);
        Nimda_Animator.SetBool("Tolnade_Flug", false);
        Nimda_Animator.SetBool("Shock_Flug", false);
        Nimda_Animator.SetBool("Normal_Flug", false);
        Nimda_Animator.SetBool("HitRush_Flug", false);
    }

    public void returnFalter()
    {
        Nimda_Animator.SetBool("Standard_Flug", true);
        Nimda_Animator.SetBool("Falter_Flug", false);
    }

    public void returnCollapse()
    {
        Nimda_Animator.SetBool("Standard_Flug", true);
        Nimda_Animator.SetBool("Collapse_Flug", false);
    }

    public void TolnadeEnd()
    {
        Nimda_Animator.SetBool("Tolnade_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", true);   
    }

    public void TailAttackEnd()
    {
        Nimda_Animator.SetBool("Tail_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", true); 
    }

    public void RushEnd()
    {
        Nimda_Animator.SetBool("Standard_Flug", true);
        // Sets the same three flags as HitRush: Standard and HitRush up, Rush down.
        Nimda_Animator.SetBool("HitRush_Flug", true);
        Nimda_Animator.SetBool("Rush_Flug", false);
    }

    public void ShockEnd()
    {
        Nimda_Animator.SetBool("Shock_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", true); 
    }

    public void RazerEnd()
    {
        Nimda_Animator.SetBool("Standard_Flug", true);
        Nimda_Animator.SetBool("Razer_Flug", false);
    }

    public void HitRush()
    {
        Nimda_Animator.SetBool("Standard_Flug", true);
        Nimda_Animator.SetBool("HitRush_Flug", true);
        Nimda_Animator.SetBool("Rush_Flug", false);
    }

    public void NormalEnd()
    {
        Nimda_Animator.SetBool("Normal_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", true); 
    }

    public void MoveEnd()
    {
        Nimda_Animator.SetBool("Move_Flug", false);
        Nimda_Animator.SetBool("Standard_Flug", true); 
    }

    public void FalterSwitch()
    {
        Nimda_Animator.SetBool("Frinch_Flug", false);
        Nimda_Animator.SetBool("Falter_Flug", false);
    }

    public void CollapseSwitch()
    {
        // Unlike FalterSwitch, this also lowers Collapse_Flug.
        Nimda_Animator.SetBool("Collapse_Flug", false);
        Nimda_Animator.SetBool("Falter_Flug", false);
        Nimda_Animator.SetBool("Frinch_Flug", false);
    }

    public void DeadSwitch()
    {
        // Standard_Flug stays low, since NimdaDead lowered it and this does not raise it.
        Nimda_Animator.SetBool("Dead_Flug", false);
        Nimda_Animator.SetBool("Frinch_Flug", false);
    }
}
