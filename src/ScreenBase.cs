/*
 * Base class for screens that adds only a public FadeIn flag.
 */
using UnityEngine;

public class ScreenBase : JabJect 
{
	public bool FadeIn = false;
}
