/*
 * Exposes the id of the most recently awakened instance through a static property, for analytics
 * events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Daltalia.DependencyInjection;

public class UAWeaponID : MonoBehaviour
{
    private static UAWeaponID instance;

    /// <summary>
    /// Defaults to "unknown" when not set in the inspector.
    /// </summary>
    public string id = "unknown";

    private void Awake()
    {
        instance = this;
    }

    public static UAWeaponID Instance { get { return instance; } }
}
