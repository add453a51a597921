using UnityEngine;

/// <summary>
/// The player's own component; Pause turns it off and on together with the FirstPersonController.
/// </summary>
public class Player : MonoBehaviour {
}
