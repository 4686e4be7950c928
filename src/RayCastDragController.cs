/*
 * Lets the player drag parts with the left mouse button. A press raycasts from the main camera; if
 * the hit has a DraggedDetail, it is kept and the clickable material is swapped in. Every later
 * mouse event moves that part by the change in the cursor's world position. Releasing the left
 * button restores the old material and clears the selection.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using static Daltalia.Input.Mouse;
using System;
using Talrevan.StateSystem;
using Daltalia.Cameras;

public class RayCastDragController : MonoBehaviourInject, Daltalia.Input.Mouse.EventTarget
{
    [Inject] readonly InputSystem inputSystem;


    DraggedDetail currentDetail;
    Vector3 oldPos=Vector3.zero;
    bool hasOldPos;
    Camera mainCam;
    public OrbitViewCamera OrbitView;

    void OnEnable()
    {
        inputSystem.Subscribe(this);
    }

    void OnDisable()
    {
        inputSystem.Unsubscribe(this);
    }

    protected override void Awake()
    {
        base.Awake();
        // Cached once, and drags use this camera both for the raycast and for projecting the
        // cursor.
        mainCam = Camera.main;
       
    }

    void Update()
    {
     
    }

    bool RayCastAtPosition(Vector2 pos)
    {
        RaycastHit hitInfo;
        
        var ray = mainCam.ScreenPointToRay(pos);
        Debug.DrawRay(ray.origin, ray.direction*100,Color.red);
        if (Physics.Raycast(ray, out hitInfo))
        {
            var currentTransform = hitInfo.transform;
            var detail = hitInfo.transform.GetComponent<DraggedDetail>();
            if (detail!=null )
            {
                currentDetail = detail;
                ShaderChange.Instance.SetClickableMaterial(currentDetail.GetComponent<Renderer>());

            }
        }

        return false;
    }
    
    void DragHandle(Daltalia.Input.Mouse.Event ev)
    {
        if (currentDetail != null)
        {
            // ScreenToWorldPoint reads z as the distance in front of the camera, so the cursor is
            // projected at the orbit view's distance from its target.
            float positionZ = Vector3.Distance(OrbitView.Target, OrbitView.Position);
            var point = new Vector3(ev.Position.x, ev.Position.y, positionZ);
            Vector3 newPos = mainCam.ScreenToWorldPoint(point);
            // Without a previous point yet, the first event of a drag gives a zero delta.
            if(!hasOldPos)
                  oldPos = newPos;
            var deltaPos = newPos - oldPos;
            currentDetail.DragAction(deltaPos);
            ev.MarkHandled();
            oldPos = newPos;
            hasOldPos = true;
        }
    }

    public void HandleEvent(Daltalia.Input.Mouse.Event ev)
    {
        if (ev.EventType == Daltalia.Input.Mouse.EventType.MouseButtonDown)
        {
            if (ev.EventFromButton == Button.Left)
            {
                if (RayCastAtPosition(ev.Position))
                {
                    ev.MarkHandled();
                }
            }
        }

        // Runs for every event type, including the release, so the release position still applies
        // one last delta before the selection is cleared.
        DragHandle(ev);

        if (ev.EventType == Daltalia.Input.Mouse.EventType.MouseButtonUp)
        {
            if (ev.EventFromButton == Button.Left)
            {
                ShaderChange.Instance.ReturnOldMaterial();
                currentDetail=null;
                oldPos = Vector3.zero;
                hasOldPos = false;
            }
        }
    }
}
