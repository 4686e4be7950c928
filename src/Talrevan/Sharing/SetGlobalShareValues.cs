/*
 * Copies the Topic and Text set in the inspector into GlobalShareValues at Start, so the last such
 * component to start decides the shared values.
 */
using UnityEngine;

namespace Talrevan.Sharing
{
    public class SetGlobalShareValues : MonoBehaviour
    {
        public string Topic;
        public string Text;

        public void Start()
        {
            GlobalShareValues.Text = Text;
            GlobalShareValues.Topic = Topic;
        }
    }
}
