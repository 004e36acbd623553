/*
 * Serializable difficulty settings pairing a probability with an ignore time, or a min–max time
 * range, for shoot, pass, follow and rebound reactions.
 */
using UnityEngine;
using System;

[Serializable]
public class AIDfficultData
{
	public float shootIgnoreProbability;
	public float shootIgnoreTime = 2f;

	public float passIgnoreProbability;
	public float passIgnoreTime = 2f;

	public float followIgnoreProbability;
	public float followIgnoreTimeMin;
	public float followIgnoreTimeMax;
	
	public float reboundIgnoreProbability;
	public float reboundIgnoreTimeMin;
	public float reboundIgnoreTimeMax;
}
