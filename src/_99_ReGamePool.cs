/*
 * Every Re_Time seconds, this object and Name are passed to the scene's GamePool through
 * PL_GamePool. REPLAY_N restarts the countdown.
 */
using System;
using UnityEngine;

[Serializable]
public class _99_ReGamePool : MonoBehaviour {
		public System.String Name ;

		public float Re_Time;
		private float Re_Time_n;
		
		private GamePool gamePool;
		
		private bool isGround ;
		
		
		public virtual void REPLAY_N (){
		 Re_Time_n = 0;
		}
		
		public virtual void Update (){
			Re_Time_n += Time.deltaTime*1;
			if(Re_Time_n >= Re_Time){
				RE_SummonPond();
				Re_Time_n = 0;
			}
		}
		
		
		public virtual void RE_SummonPond (){
			gamePool = GameObject.FindObjectOfType<GamePool>();
			// When isGround is true, the hand-off is skipped.
			if(isGround == true)
			return;
			isGround = false;
			 gamePool.PL_GamePool(gameObject,Name);
		}
		
		public virtual void Main (){
		}
}
