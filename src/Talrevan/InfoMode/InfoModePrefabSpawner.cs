/*
 * Spawns a random prefab from one of two lists, copying its position and combining its rotation
 * with the spawner's rotation. Each copy gets a TimedDestructor and a SpawnsSpeedAdjuster set to
 * the machine's current animation speed. Init must be called before Spawn.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Talrevan.InfoMode
{
public class InfoModePrefabSpawner : MonoBehaviour {

    public float DefaultSpeedScale = 1;

    public List<Transform> PrefabsList;
    public List<Transform> AdditionalPrefabs;

    private InfoModeStateMachine machine;

    public void Init(InfoModeStateMachine m)
    {
        machine = m;
    }
	
    /// <summary>
    /// True picks from PrefabsList, parents the copy under this spawner and passes it
    /// DefaultSpeedScale. False picks from AdditionalPrefabs, leaves the copy unparented and does
    /// not set a scale. Random.Range's exclusive upper bound keeps the index inside the list.
    /// </summary>
    public void Spawn(bool isCase){
        if (isCase && (PrefabsList.Count > 0)){
            int id = Random.Range(0, PrefabsList.Count);

            var t =
                Instantiate(PrefabsList[id],
                    PrefabsList[id].transform.position,
                    PrefabsList[id].rotation * gameObject.transform.rotation) as Transform;
            
            t.gameObject.AddComponent<TimedDestructor>();

            t.SetParent(transform);

            var sp = t.gameObject.AddComponent<SpawnsSpeedAdjuster>();
            sp.DefaultSpeedScale = DefaultSpeedScale;
            sp.SpeedChanged(machine.anim.currentAnimationSpeed);
        }

        if (!isCase && (AdditionalPrefabs != null) && (AdditionalPrefabs.Count > 0)){
            int id2 = Random.Range(0, AdditionalPrefabs.Count);

            var t =
                Instantiate(AdditionalPrefabs[id2],
                    AdditionalPrefabs[id2].transform.position,
                    AdditionalPrefabs[id2].rotation * gameObject.transform.rotation) as Transform;

            t.gameObject.AddComponent<TimedDestructor>();

            var sp = t.gameObject.AddComponent<SpawnsSpeedAdjuster>();
            sp.SpeedChanged(machine.anim.currentAnimationSpeed);
        }

        
    }
}
}
