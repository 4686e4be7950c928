// A stand-in for the uScript runtime: the stock event components and logic nodes that the project's graphs create.
using System;
using System.Linq;
using UnityEngine;

// Raises uScriptStart on its first Update and uScriptLateStart on the LateUpdate after it.
public class uScript_Global : uScriptEvent
{
    public delegate void uScriptEventHandler(object sender, EventArgs args);

    public event uScriptEventHandler uScriptStart;
    public event uScriptEventHandler uScriptLateStart;

    private bool started;
    private bool lateStarted;

    void Update()
    {
        if (started)
            return;
        started = true;
        if (uScriptStart != null)
            uScriptStart(this, EventArgs.Empty);
    }

    void LateUpdate()
    {
        if (!started || lateStarted)
            return;
        lateStarted = true;
        if (uScriptLateStart != null)
            uScriptLateStart(this, EventArgs.Empty);
    }
}

// The graph's own enable, disable and destroy events, raised by its host component.
public class uScript_GraphEvents : uScriptLogic
{
    public delegate void uScriptEventHandler(object sender, EventArgs args);

    public event uScriptEventHandler uScriptEnable;
    public event uScriptEventHandler uScriptDisable;
    public event uScriptEventHandler uScriptDestroy;

    public void OnEnable()
    {
        if (uScriptEnable != null)
            uScriptEnable(this, EventArgs.Empty);
    }

    public void OnDisable()
    {
        if (uScriptDisable != null)
            uScriptDisable(this, EventArgs.Empty);
    }

    public void OnDestroy()
    {
        if (uScriptDestroy != null)
            uScriptDestroy(this, EventArgs.Empty);
    }
}

// Sends a named signal to the receiver on an object (the graph's own object when none is given).
public class uScriptAct_SendSignal : uScriptLogic
{
    private GameObject parent;

    public override void SetParent(GameObject parent)
    {
        this.parent = parent;
    }

    public void SendSignal(GameObject objectToSignal, string signalName)
    {
        GameObject target = objectToSignal != null ? objectToSignal : parent;
        if (target == null)
            return;
        uScript_ReceiveSignal receiver = target.GetComponent<uScript_ReceiveSignal>();
        if (receiver != null)
            receiver.OnIncomingSignal(target, signalName);
    }
}

public class uScriptAct_SetBool : uScriptLogic
{
    public bool Out { get { return true; } }
    public bool SetTrue { get; private set; }
    public bool SetFalse { get; private set; }

    public void True(out bool Target)
    {
        Target = true;
        SetTrue = true;
        SetFalse = false;
    }

    public void False(out bool Target)
    {
        Target = false;
        SetTrue = false;
        SetFalse = true;
    }
}

public class uScriptCon_CompareBool : uScriptLogic
{
    public bool True { get; private set; }
    public bool False { get; private set; }

    public void In(bool Bool)
    {
        True = Bool;
        False = !Bool;
    }
}

public class uScriptCon_CompareString : uScriptLogic
{
    public bool Same { get; private set; }

    public void In(string A, string B)
    {
        Same = string.Equals(A, B, StringComparison.Ordinal);
    }
}

// Waits Duration seconds of game time (or one frame with SingleFrame) while the graph drives it each Update.
public class uScriptAct_Delay : uScriptLogic
{
    private float timeLeft;
    private bool singleFrame;
    private int framesLeft;
    private bool running;

    public bool AfterDelay { get; private set; }

    public void In(float Duration, bool SingleFrame)
    {
        timeLeft = Duration;
        singleFrame = SingleFrame;
        framesLeft = 1;
        running = true;
        AfterDelay = false;
    }

    public void Stop(float Duration, bool SingleFrame)
    {
        running = false;
        AfterDelay = false;
    }

    [Driven]
    public bool DrivenDelay()
    {
        AfterDelay = false;
        if (!running)
            return false;

        bool due;
        if (singleFrame)
            due = framesLeft-- <= 0;
        else
        {
            timeLeft -= Time.deltaTime;
            due = timeLeft <= 0f;
        }
        if (due)
        {
            running = false;
            AfterDelay = true;
        }
        return true;
    }
}

public class uScriptAct_SetColor : uScriptLogic
{
    public void In(Color Value, out Color TargetColor)
    {
        TargetColor = Value;
    }
}

public class uScriptAct_ScaleVector2 : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(Vector2 v, float s, out Vector2 result)
    {
        result = v * s;
    }
}

public class uScriptAct_GetComponentsVector2 : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(Vector2 InputVector2, out float X, out float Y)
    {
        X = InputVector2.x;
        Y = InputVector2.y;
    }
}

public class uScriptAct_GetComponentsVector3 : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(Vector3 InputVector3, out float X, out float Y, out float Z)
    {
        X = InputVector3.x;
        Y = InputVector3.y;
        Z = InputVector3.z;
    }
}

public class uScriptAct_QuaternionEuler : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(float x, float y, float z, out Quaternion result)
    {
        result = Quaternion.Euler(x, y, z);
    }
}

public class uScriptAct_GetPositionAndRotation : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(GameObject Target, bool GetLocal, out Vector3 Position, out Quaternion Rotation, out Vector3 EulerAngles,
        out Vector3 Forward, out Vector3 Up, out Vector3 Right)
    {
        Transform t = Target != null ? Target.transform : null;
        if (t == null)
        {
            Position = Vector3.zero;
            Rotation = Quaternion.identity;
        }
        else
        {
            Position = GetLocal ? t.localPosition : t.position;
            Rotation = GetLocal ? t.localRotation : t.rotation;
        }
        EulerAngles = Rotation.eulerAngles;
        Forward = Rotation * Vector3.forward;
        Up = Rotation * Vector3.up;
        Right = Rotation * Vector3.right;
    }
}

// The product of all of A times the product of all of B.
public class uScriptAct_MultiplyFloat : uScriptLogic
{
    public void In(float[] A, float[] B, out float FloatResult, out int IntResult)
    {
        float result = 1f;
        foreach (float a in A)
            result *= a;
        foreach (float b in B)
            result *= b;
        FloatResult = result;
        IntResult = (int)result;
    }
}

// Joins the items of A and then of B with the separator.
public class uScriptAct_Concatenate : uScriptLogic
{
    public bool Out { get { return true; } }

    public void In(object[] A, object[] B, string Separator, out string Result)
    {
        Result = string.Join(Separator ?? "", A.Concat(B).Select(item => item == null ? "" : item.ToString()));
    }
}

public class uScriptAct_OpenBrowser : uScriptLogic
{
    public void In(string URL)
    {
        Application.OpenURL(URL);
    }
}
