/*
 * Its one public method forwards to the sound manager's drag sound.
 */
using UnityEngine;

public class SwitchingModes : MonoBehaviour {
    public void DragCop()
    {
        SoundManager.Instance.PlayDragSound();
    }
}
