/*
 * Button whose colour transitions are handed to the MultiTargetButtonOptions on the same object,
 * so child graphics are tinted too. Unity's SelectionState is translated to the options' own enum
 * before each call.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MultiTargetButtonOptions))]
public class MultiTargetButton : Button
{
	private MultiTargetButtonOptions options;
    /// <summary>
    /// Looked up once and cached; if the component is absent, an error is logged and null is
    /// returned on each call.
    /// </summary>
    private MultiTargetButtonOptions Options
    {
        get
        {
            if (options == null)
            {
                options = GetComponent<MultiTargetButtonOptions>();
			if (options == null)
			{
				Debug.LogError("Forgot to add options for multibuttons");
			}
            }
            return options;
        }
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
		// Passes the button's ColorBlock, transition mode and target graphic through unchanged.
		Options.DoStateTransition(ConvertEnum(state), instant, colors, transition, targetGraphic);
    }

	protected static MultiTargetButtonOptions.SelectionState ConvertEnum (SelectionState value)
	{
		switch (value)
		{
			case SelectionState.Disabled:
			{
				return MultiTargetButtonOptions.SelectionState.Disabled;
			}
			case SelectionState.Highlighted:
			{
				return MultiTargetButtonOptions.SelectionState.Highlighted;
			}
			case SelectionState.Normal:
			{
				return MultiTargetButtonOptions.SelectionState.Normal;
			}
			case SelectionState.Pressed:
			{
				return MultiTargetButtonOptions.SelectionState.Pressed;
			}
		}
		// Any state not matched above is treated as Normal.
		return MultiTargetButtonOptions.SelectionState.Normal;
	}
}
