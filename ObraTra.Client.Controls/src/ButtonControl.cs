/*
 * Declares shared enums for controls: the kinds of action a control can perform, a two-value
 * button state (UP is 0, DOWN is 1) and border styles, plus the IBlinkable callback interface.
 */
namespace ObraTra.Client.Controls
{
    public enum ActionType
    {
        None,
        Toggle,
        SetToOne,
        SetToZero,
        SetToOneOnPressZeroOnRelease,
        SetToZeroOnPressOneOnRelease,
        RunCommand
    }

    public enum SEButtonStateType
    {
        UP = 0,
        DOWN = 1
    }

    public enum ButtonStyle
    {
        Default = 0,
        Recessed = 1,
        Raised = 2,
        Beveled = 3,
        NoBorder = 4
    }

    public interface IBlinkable
    {
        void OnBlink(bool BlinkOn);
    }

}
