/*
 * Declares four enumerations for trigger events, play direction and enable or disable conditions.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward are -1 and 1 so the value works as a sign, with Toggle as zero.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,        
    }
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
