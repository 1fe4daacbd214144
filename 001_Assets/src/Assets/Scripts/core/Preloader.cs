using UnityEngine;

/*
 * The object of the "Preloader" scene that brings up the game and stays until the game deactivates it.
 */
[AddComponentMenu("")]
public class Preloader : MonoBehaviour
{
	public static Preloader instance
	{
		get { return Singleton<Preloader>.instance; }
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Deactivate()
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
