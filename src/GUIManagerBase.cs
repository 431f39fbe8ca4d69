/*
 * Abstract base requiring subclasses to implement score and coin increments.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GUIManagerBase : MonoBehaviour 
{
	public abstract void AddScore();
	public abstract void AddCoin();
}
