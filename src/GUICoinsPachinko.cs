/*
 * Counts the coin label up one coin at a time. AddToVisualScore queues an amount, and DoCoinUpper
 * adds one coin after each short delay, restarting itself until nothing is pending. OnEnable drops
 * the queue and snaps the label to CoinBank.COINS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GUICoinsPachinko : MonoBehaviour
{
	private bool cycle;
	private TextMeshProUGUI textType;
	private int lastCoins = -1;
	public int pointsToAdd;

	void Awake ()
	{
		textType = GetComponent<TextMeshProUGUI>();
	}

	private void RenderCoins() 
	{
		lastCoins = (int)CoinBank.COINS;
		textType.text =  lastCoins.ToString("");			
	}

	void OnEnable()
	{
		pointsToAdd = 0;
		// Stopping by name halts only coroutines that were started with the same string.
		StopCoroutine("DoCoinUpper");
		RenderCoins();
	}

	/// <summary>
	/// Adds to the pending amount; a chain still counting takes it on, else a new chain starts.
	/// </summary>
	public void AddToVisualScore(int howMuch)
	{
		// Read before adding, so a chain that is already running takes on the new amount. For
		// example, 2 pending plus 3 makes 5 without starting a second chain.
		bool counting = pointsToAdd > 0;
		pointsToAdd += howMuch;
		if (!counting)
			StartCoroutine("DoCoinUpper");
	}

	IEnumerator DoCoinUpper()
	{
		// Each coin waits about 0.02 s, so 5 queued coins take roughly 0.1 s.
		yield return StartCoroutine("MyDelayMethod", 0.02f); 

		pointsToAdd--;
		lastCoins++;
		textType.text = lastCoins.ToString("");	

		if (pointsToAdd>0)
			StartCoroutine("DoCoinUpper");
	}

	IEnumerator MyDelayMethod(float delay)
	{
		yield return new WaitForSeconds(delay);	
	}
}
