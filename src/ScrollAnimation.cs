/*
 * Scrolls a scrollbar slowly once no mouse event has arrived for timeBeforeScrolling seconds. Any
 * mouse event from the injected InputSystem restarts the wait.
 */
using Daltalia.DependencyInjection;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.Input;
using static Daltalia.Input.Mouse;

public class ScrollAnimation : MonoBehaviourInject, EventTarget
{
	[Inject]
	private readonly InputSystem inputSystem;
	public Scrollbar scrollbar;
	/// <summary>
	/// Fraction of the scrollbar moved per second; at 0.01 the full range takes 100 seconds.
	/// </summary>
	public float scrollSpeed = 0.01f;
	public float timeBeforeScrolling = 5f;

	private float idleTime;

	private void OnEnable()
	{
		// The subscription lasts only while enabled; OnDisable removes it.
		inputSystem.Subscribe(this);
		ResetIdleTime();
	}

	private void OnDisable()
	{
		inputSystem.Unsubscribe(this);
	}

	private void ResetIdleTime()
	{
		idleTime = 0f;
	}

	void Update ()
	{
		// The idle timer keeps growing, so scrolling continues every frame until a mouse event
		// arrives.
		idleTime += Time.deltaTime;
		if (idleTime > timeBeforeScrolling)
		{
			Scrolling();
		}
	}

	public void HandleEvent(Daltalia.Input.Mouse.Event ev)
	{
		ResetIdleTime();
	}

	void Scrolling()
	{
		float scroll = scrollSpeed * Time.deltaTime;
		// Decreasing the value moves the scrollbar towards its 0 end.
		scrollbar.value -= scroll;
	}
}
