// Host content, not a Unity class: an Animator controller's entry state (the controllers are missing), entered whenever its object is enabled, as Unity starts a controller at its default state.
using UnityEngine;

namespace Host
{
    public class AnimatorEntry : MonoBehaviour
    {
        public string state;

        void OnEnable()
        {
            GetComponent<Animator>().Play(state, 0, 0f);
        }
    }
}
