/*
 * Base for loaders: Start calls the virtual Load, which subclasses override to begin their work;
 * the default does nothing.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Talrevan.Loading
{
    public abstract class BasicLoader : MonoBehaviourInject
    {
        protected virtual void Load() { }
        private void OnEnable()
        {
        }
        protected virtual void Start()
        {
            Load();
        }
    }
}
