/*
 * Empty MonoBehaviour; its Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class TextFader : MonoBehaviour
{
	private void Start ()
	{
	}
	
	private void Update ()
	{
	}
}
