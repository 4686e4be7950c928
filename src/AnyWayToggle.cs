/*
 * Cycles through a set of buttons where one is active at a time. A click hides the active button,
 * shows the next one (wrapping around) and reports the new index through onChangeState.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnyWayToggle : MonoBehaviour
{
    public Action<int> onChangeState;
    public Button[] states;
    private int currentIndex;

	void Start()
	{
		foreach( Button state in states )
		{
            state.onClick.AddListener(OnClick);
        }
	}

    void OnClick()
    {
        for (int i = 0; i < states.Length; i++)
        {
            // Acts on the first active button found; for example, with 3 states and state 2
            // active, a click shows state 0.
            if (states[i].gameObject.active) {
                states[i].gameObject.SetActive( false );
                int newIndex = ( i + 1 ) % states.Length;
                states[newIndex].gameObject.SetActive(true);
                if (onChangeState != null)
                    onChangeState.Invoke( newIndex );
                break;
            }
        }
    }

	public void SetState( int mode )
	{
		foreach( Button  state in states )
		{
			state.gameObject.SetActive( false );
		}
		// Only states[mode] stays active; a mode outside the array's range throws here.
		states[ mode ].gameObject.SetActive( true );
		if( onChangeState != null )
			onChangeState( mode );
	}
}
