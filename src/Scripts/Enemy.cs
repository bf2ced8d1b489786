using UnityEngine;

public class Enemy : MonoBehaviour {
	public bool hit = false;
}
