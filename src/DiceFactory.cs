/*
 * Keeps a per-type dice count in PlayerPrefs keys named Dice plus an index and makes the scene
 * match it: dice spawn at the Respawn object, each type's label shows its count (blank at zero),
 * and any change that lowers counts despawns every die and respawns from the saved counts. Counts
 * stop at 5 on add and at 0 on remove.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DiceFactory : MonoBehaviour {
	
	private const int totalDice = 7;
	private int numDice = 0;
	public List<GameObject> dice;
	public List<GameObject> dicelow;
	public List<Text> diceStatus;
	public GameObject createFX;
	public GameObject removeFX;
	
	// Use this for initialization
	void Start () {
		int totdice = 0;
		for(int i=0;i<totalDice;i++){			
			totdice += PlayerPrefs.GetInt("Dice"+i,0);
		}
		// With every count at zero, one die of type 0 is saved so the scene never starts empty.
		if(totdice==0){
			PlayerPrefs.SetInt("Dice0", 1);
		}
		spawnAlldice ();
	}

	public GameObject spawnDice(GameObject xdice,GameObject xdicelow){
		numDice ++;
		// Quality q of 1 or less, including when it is unset, picks the low-detail prefab.
		if(PlayerPrefs.GetInt("q", 1)<=1)
			return Instantiate(xdicelow, GameObject.FindGameObjectWithTag("Respawn").transform.position, Quaternion.identity);
		else
			return Instantiate(xdice, GameObject.FindGameObjectWithTag("Respawn").transform.position, Quaternion.identity);
	}

	public void spawnAlldice(){
		// dice, dicelow and diceStatus need at least totalDice entries each, indexed by type.
		int[] sum = new int[totalDice];
		for(int i=0;i<totalDice;i++){			
			sum[i] = PlayerPrefs.GetInt("Dice"+i,0);
		}
		for(int i=0;i<totalDice;i++){			
			for(int j=0;j<sum[i];j++){
					spawnDice(dice[i],dicelow[i]);
			}
			diceStatus[i].text = sum[i].ToString();
			if(sum[i] == 0)
				diceStatus[i].text = string.Empty;
		}
	}

	public void addDice(int num){
		// At a stored 5 the count stays 5 and nothing spawns; otherwise one die spawns and the new
		// count is saved.
		int sum = PlayerPrefs.GetInt("Dice"+num,0)+1;
		if(sum>5)
			sum = 5;
		else
		{
			spawnDice(dice[num],dicelow[num]);
			PlayerPrefs.SetInt("Dice"+num, sum);
		}
		diceStatus[num].text = sum.ToString();
		if(sum == 0)
			diceStatus[num].text = string.Empty;
	}

	/// <summary>
	/// Clears all counts, labels and dice, then addDice spawns one die of the chosen type and sets
	/// its label and count to 1.
	/// </summary>
	public void singleDice(int num){
		PlayerPrefs.SetInt("Dice0", 0);
		PlayerPrefs.SetInt("Dice1", 0);
		PlayerPrefs.SetInt("Dice2", 0);
		PlayerPrefs.SetInt("Dice3", 0);
		PlayerPrefs.SetInt("Dice4", 0);
		PlayerPrefs.SetInt("Dice5", 0);
		PlayerPrefs.SetInt("Dice6", 0);
		PlayerPrefs.SetInt("Dice7", 0);
		diceStatus[0].text = string.Empty;
		diceStatus[1].text = string.Empty;
		diceStatus[2].text = string.Empty;
		diceStatus[3].text = string.Empty;
		diceStatus[4].text = string.Empty;
		diceStatus[5].text = string.Empty;
		diceStatus[6].text = string.Empty;
		despawndice();
		diceStatus[num].text = "1";
		addDice(num);
	}

	public void removeDice(int num){
		// At a stored 0 nothing changes; otherwise the whole scene is rebuilt, because dice are
		// not tracked per type and so all are removed and respawned from the counts.
		int sum = PlayerPrefs.GetInt("Dice"+num,0)-1;
		if(sum<0)
			sum = 0;
		else
		{
			PlayerPrefs.SetInt("Dice"+num, sum);
			despawndice();
			spawnAlldice ();
		}
		diceStatus[num].text = sum.ToString();
		if(sum == 0)
			diceStatus[num].text = string.Empty;

	}

	/// <summary>
	/// Dice-tagged objects leave a removeFX effect where they stood; Collection-tagged objects are
	/// removed without one.
	/// </summary>
	public void despawndice(){
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Dice");
		foreach(GameObject obj in objs){
			Instantiate(removeFX, obj.transform.position, Quaternion.identity);
			Destroy(obj);
		}
		objs = GameObject.FindGameObjectsWithTag("Collection");
		foreach(GameObject obj in objs){
			Destroy(obj);
		}
	}
}
