/*
 * Plays one of its own clips, chosen by index into m_clips, through the required AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class XAudio : MonoBehaviour
{
	public AudioClip[] m_clips;

	public void PlayWithIndex(int index)
	{
		GetComponent<AudioSource>().PlayOneShot(m_clips[index]);
	}
}
