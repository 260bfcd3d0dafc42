/*
 * An empty behaviour; the scene uses only its enabled flag.
 */
using UnityEngine;

public class ClubBeater : MonoBehaviour {
}
