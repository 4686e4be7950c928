using Talrevan.StateSystem;
using UnityEngine;
using Daltalia.DependencyInjection;

public class OpenURL : MonoBehaviourInject
{
    [Inject]
    private readonly Daltalia.Localization.Localization localization;

    public string url;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnOpenURL()
    {
        string link = localization.Localize(url);
        Application.OpenURL(link);
    }
}
