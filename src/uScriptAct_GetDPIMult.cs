/*
 * Scales a value by the ratio of a 300 DPI reference to the screen's reported DPI, or by the
 * reverse ratio when inverse is set.
 */
using UnityEngine;

[NodePath("Actions/Common")]
[FriendlyName("Get DPI Mult")]
public class uScriptAct_GetDPIMult : uScriptLogic
{
    private const float defaultDPI = 300f;

    public bool Out
	{
		get
		{
			return true;
		}
	}

    public void Calc(float mult, out float result, bool inverse)
    {
        var dpi = Screen.dpi;
        // Screen.dpi reports 0 when the DPI is unknown, and dividing by it would give infinity.
        if (dpi == 0)
        {
            //fix default value in editor
            dpi = defaultDPI;
        }

        if (!inverse)
        {
            // Example: mult 10 on a 150 DPI screen gives 10 * 300 / 150 = 20.
            result = mult * defaultDPI / dpi;
        }
        else
        {
            result = mult * dpi / defaultDPI;
        }
    }
}
