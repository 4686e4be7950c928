/*
 * Deactivates its own GameObject at Start when the flag for the current gameplay type is false.
 * The game and demo modes each use one flag for both their assemble and disassemble variants. A
 * gameplay type not listed leaves the object unchanged.
 */
using UnityEngine;
using Daltalia.DependencyInjection;
using Talrevan.StateSystem;

public class GameTypeSwitcher : MonoBehaviourInject {
    public bool ShowInAssemble = true;
    public bool ShowInDissAssemble = true;
    public bool ShowInGame = true;
    public bool ShowInDemo = true;

    [Inject]
    readonly GameSettings settings;

    void Start()
    {
        // For example, in GameAssemble with ShowInGame false, the object is hidden; with
        // ShowInGame true, nothing happens.
        switch (settings.gamePlayType)
        {
            case GamePlayType.Assemble:
                if (!ShowInAssemble)
                {
                    Hide();
                }
                break;
            case GamePlayType.Dissasemble:
                if (!ShowInDissAssemble)
                {
                    Hide();
                }
                break;
            case GamePlayType.GameDissasemble:
            case GamePlayType.GameAssemble:
                if (!ShowInGame)
                {
                    Hide();
                }
                break;
            case GamePlayType.DemoDissasemble:
            case GamePlayType.DemoAssemble:
                if (!ShowInDemo)
                {
                    Hide();
                }
                break;
        }
    }

    void Hide()
    {
        // Deactivating the object also stops this component, and nothing here reactivates it.
        gameObject.SetActive(false);
    }
}
