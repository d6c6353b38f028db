/*
 * Serializable settings for one clip of an audio object: the clip with its delay, pan, fades,
 * volume and pitch, random ranges for volume, delay and pitch, and a probability weight used when
 * clips are picked at random.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class AudioObjectClip
{
	[HideInInspector]
	public string name;

	[AudioClipControl]
	public AudioClip clip;

	public float delay;

	[Range(-1f, 1f)]
	public float pan;

	public float fadeIn;
	public float fadeOut;

	[Range(0f, 1f)]
	public float volume = 1f;

	[MinMaxRange(0f, 1f)]
	public MinMaxFloat randomVolume = new MinMaxFloat();

	[MinMaxRange(0f, 60f)]
	public MinMaxFloat randomDelay = new MinMaxFloat();

	[Range(0f, 1f), FormerlySerializedAs("propability")]
	public float probability = 1f;
	
	[Range(-3, 3f)]
	public float pitch = 1f;

	[MinMaxRange(-3f, 3f)] 
	public MinMaxFloat randomPitch = new MinMaxFloat();
}
