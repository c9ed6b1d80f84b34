using UnityEngine;

namespace AnimationOrTween
{
	// Direction that the tween should play
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	// Possible tween triggers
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

	// Whether the tween should be disabled after it's finished playing
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }

	// Whether the target should be enabled before playing
	public enum EnableCondition { DoNothing, EnableThenPlay }
}
