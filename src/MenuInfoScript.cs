/*
 * Shows and hides an info panel through the Animator's "intPar" (1 and 2); hideGdprBtn turns off
 * the GDPR container.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuInfoScript : MonoBehaviour
{

	public GameObject gdprContGO;

	private Animator animator;

	private void Start()
	{
		animator = gameObject.GetComponent<Animator>();
	}

	public void show()
	{
		animator.SetInteger("intPar", 1);
	}

	public void hide()
	{
		animator.SetInteger("intPar", 2);
	}

	public void hideGdprBtn()
	{
		gdprContGO.SetActive(false);
	}
}
