using System.Linq;
using UnityEngine;

namespace Daltalia.UI
{
	/// <summary>
	/// This extension is employed for WatchList, ideally, the watchlist must be updated on internal event basis. 
	/// </summary>
	public class TreeNodeBaseImplForEditor : MonoBehaviour
	{
		public TreeNodeBaseImpl node;

		/// <summary>
		/// A list of child components.
		/// </summary>
		public TreeNodeBaseImpl[] nodes;

		public void Awake()
		{
            if (node == null) {
                node = GetComponent<TreeNodeBaseImpl>();
            }
		}

        private void Update()
        {
            if (node != null) {
                nodes = node.ChildNodes.Cast<TreeNodeBaseImpl>().ToArray();
            }
        }
    }
}
