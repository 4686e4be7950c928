/*
 * MonoBehaviour base that injects its dependencies in Awake through InjectHelper. Later calls to
 * Inject do nothing.
 */
using UnityEngine;

namespace Daltalia.DependencyInjection
{
  public class MonoBehaviourInject : MonoBehaviour
  {
    private InjectHelper injectHelper;

    /// <summary>
    /// Public so code can inject before Awake has run. The injectHelper field makes any repeat a
    /// no-op.
    /// </summary>
    public void Inject()
    {
      InjectHelper.InjectMonoBehaviour(this, ref this.injectHelper);
    }

    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or injection does not happen.
    /// </summary>
    protected virtual void Awake()
    {
      this.Inject();
    }
  }
}
