/*
 * Stores the most recently awakened instance statically and, in Start, calls OnInit on every
 * InactiveInitializer below that instance, inactive objects included.
 */
using UnityEngine;

public class SceneRoot : MonoBehaviour {

    public static SceneRoot Instance;

    void Awake() 
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        //находим все объекты с компонентом InactiveInitializer и вызываем для них метод OnInit
        InactiveInitializer[] initializers = Instance.GetComponentsInChildren<InactiveInitializer>(true);
        
        foreach (InactiveInitializer initializer in initializers)
        {
            initializer.OnInit();
        }
	}
}
