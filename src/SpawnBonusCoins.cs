/*
 * If the last bought cardset is the coin-doubler class, CoinSpawn shows the bonus object, grants
 * the extra coins and starts a timer. Update then spawns a pooled coin-fall every 0.18 s at a
 * random x between left and right, parented here, until CoinDespawn sets the timer back to -1.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnBonusCoins : MonoBehaviour {
	public GameObject left;
	public GameObject right;
	public GameObject bonusCoinsType;

	Transform transGo;
	float spawnWait = 0.18f;
	float spawnCounter = -1f;

	public void CoinSpawn(){
		if(CharacterBank.Instance.GetLastBoughtCardset() == CharacterClassData.Instance.coinDoublerClass){
			bonusCoinsType.SetActive(true);
			spawnCounter = 0;
			CoinBank.Instance.AddCoins(GameSettings.COINSBANK_THIEF_EXTRACOINS);
		}else{
			bonusCoinsType.SetActive(false);
		}
		
	}

	public void CoinDespawn(){
		spawnCounter = -1;
	}

	void Update () {
		if(spawnCounter < 0){
			return;
		}

		spawnCounter += Time.deltaTime;
		if(spawnCounter>= spawnWait){
			spawnCounter = 0;
			
			transGo = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.coinFall.transform);
			Persistence.AddSpawn(transGo);
			transGo.position = GetSpawnArea();
			transGo.parent = this.transform;
		}
	}

	Vector3 GetSpawnArea(){
		Vector3 newPos = left.transform.position;
		newPos.x = GRND.Range(left.transform.position.x, right.transform.position.x);
		return newPos;
	}
}
