/*
 * Loops two line objects back and forth between the Pos1 and Pos2 markers with DOTween. Init looks
 * both lines up and hides them, and must run before Move1. Move1 shows Line1 and slides it from
 * Pos1 to Pos2 in 1.5 s, then hides it and calls Move2, which runs Line2 the opposite way and
 * calls Move1 again.
 */
using UnityEngine;
using DrasaZa;
using DrasaZa.MonoSingleton;
using DG.Tweening;

public class LineControl : MonoBehaviour
{
	GameObject Line1;
	GameObject Line2;

	// Use this for initialization
	void Start ()
	{
		Init ();
		Move1 ();
	}

	public void Init ()
	{
		Line1 = MonoSingletonDontDestroy<GM>.My.GetGameObject ("Line1");
		Line2 = MonoSingletonDontDestroy<GM>.My.GetGameObject ("Line2");		

		Line1.SetActive (false);
		Line2.SetActive (false);
	}

	Vector3 pos1;
	Vector3 pos2;

	// Update is called once per frame
	void Update ()
	{

	}

	void Move1 ()
	{
		Line1.SetActive (true);
		Line1.transform.position = MonoSingletonDontDestroy<GM>.My.GetGameObject ("Pos1").transform.position;
		Line1.transform.DOMove (MonoSingletonDontDestroy<GM>.My.GetGameObject ("Pos2").transform.position, 1.5f).OnComplete (() => { Line1.SetActive (false); Move2 (); });
	}

	void Move2 ()
	{
		Line2.SetActive (true);
		Line2.transform.position = MonoSingletonDontDestroy<GM>.My.GetGameObject ("Pos2").transform.position;
		Line2.transform.DOMove (MonoSingletonDontDestroy<GM>.My.GetGameObject ("Pos1").transform.position, 1.5f).OnComplete (() => { Line2.SetActive (false); Move1 (); });
	}
}
