/*
 * Plays the win panel's payout sequence through flags checked in Update. Setting isWin picks the
 * "Reward" or "Single" animation. EndAnim then loads the level's coins and gems and starts
 * revealing stars half a second apart. Once the stars are done and isAds[1] is false, coins may be
 * doubled and the counting coroutine moves the coins in five slices and the gems in one. It adds
 * them to the player's totals, then sets endCountCoinsGems.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using TMPro;

public class PanelWin : MonoBehaviour {
	#region Variables
    	public TextMeshProUGUI textCoins;
        public TextMeshProUGUI textGems;
		public GameObject panelSecurity;
		public GameObject[] stars;

		private Animator anim;

		[HideInInspector]
    	public float coinsLevel;
    	private int coinCounter;
    	[HideInInspector]
    	public float gemsLevel;
    	[HideInInspector]
        public bool isWin;
    	[HideInInspector]
    	public bool isReward;

    	/// <summary>
    	/// count is set by EndAnim and endCountStars by CountStars; iniCountGemsCoins stops a
    	/// second counting coroutine from starting.
    	/// </summary>
    	private bool count;
    	private bool endCountStars;
    	private bool iniCountGemsCoins;
    	[HideInInspector]
    	public bool endCountCoinsGems;

		[Header("ANIMACIÓN CONTADOR DE GANANCIAS")]
		public GameObject coinAnim;
		public GameObject gemAnim;	
		
		private bool rewardGemsCoins;

	#endregion

	#region Init 
        // Use this for initialization
        void Start () 
		{
			anim = GetComponent<Animator>();
			count = false;
			isReward = false;
			iniCountGemsCoins = false;
        
        
        }
	#endregion

	#region Actions
        // Update is called once per frame
        void Update()
        {
            // isWin is reset below, so this choice is made once per win.
            if (isWin)
            {
                //Verifica si ganó el panel de recompensa del animal ó hubo un desbloqueo
                if (ManagerRewardAnimal.managerRewardAnimal.isPresentAnimal || ManagerRewardAnimal.managerRewardAnimal.isUnlockedAnimal)
                {
                    ManagerRewardAnimal.managerRewardAnimal.ApplyReward();
                    // For the reward layout, the third child moves to x = -350 at full scale.
                    gameObject.transform.GetChild(2).transform.localPosition = new Vector2(-350, gameObject.transform.GetChild(2).transform.localPosition.y);
                    gameObject.transform.GetChild(2).transform.localScale = new Vector2(1, 1);
					// Passed to the coin and gem animators during counting.
					rewardGemsCoins = true;
					anim.SetTrigger("Reward");
                }
                else
                {
                    anim.SetTrigger("Single");
                }
                isWin = false;
            }

            // Runs once per EndAnim call, since count is cleared straight after.
            if (count)
            {
                AddCoinsAndGems();
	
				StartCoroutine(CountStars());
                
                count = false;
            }

            // Stays true each frame until counting ends. StartCoroutine runs the coroutine up to
            // its first yield at once, so iniCountGemsCoins is already set when the next frame
            // calls again.
            if (endCountStars && !RewardsController.rewardsController.isAds[1])
            {
                if(isReward)
                {
                    DuplicateCoins();
                    isReward = false;
                }

                StartCountCoinsGems();
            }
		}
	
        IEnumerator CountStars()
        {
			// Reveals one star per earned star; the stars array must hold at least that many. The
			// sound name is built from the index, e.g. "star0" first.
			for (int i = 0; i < ManagerMission.managerMission.stars; i++)
            {
                stars[i].transform.GetChild(1).gameObject.SetActive(true);
                ManagerAudio.managerAudio.StartSound("star"+i);
                yield return new WaitForSeconds(0.5f);
            }
            endCountStars = true;
        }

    	public void EndAnim()
    	{
    		count = true;
    	}
    #endregion

	#region Function
        //Funcion que duplica el valor de los coins
		public void DuplicateCoins()
		{
			// E.g. 30 coins become 60; the gem text is refreshed too.
			coinsLevel = coinsLevel + coinsLevel; 
			textCoins.text = coinsLevel.ToString();
			textGems.text = gemsLevel.ToString();
		}
    #endregion

	#region Details
        void AddCoinsAndGems()
        {
			// Overwrites any earlier values with the mission's totals.
			coinsLevel = ManagerMission.managerMission.valueCoins;
            gemsLevel = ManagerMission.managerMission.valueGems;

            textCoins.text = coinsLevel.ToString();
            textGems.text = gemsLevel.ToString();
        }

        //Funcion que hace la animacion de contador de coins to the panel
        public void StartCountCoinsGems()
        {
            if (!iniCountGemsCoins)
            {
                // E.g. 100 coins give slices of 20 over five steps. Gems are divided by 1, so they
                // pay in one step.
                float coinsLevelAux = coinsLevel / 5f;
                float gemsLevelAux = gemsLevel / 1f;
                StartCoroutine(CountCoinsGems(coinsLevelAux, gemsLevelAux));
            }
        }

        //Corrutina de animacion de contador de coins to the panel
        IEnumerator CountCoinsGems(float _coinsLevelAux, float _gemsLevelAux)
        {
            iniCountGemsCoins = true;
            while (coinsLevel > 0 || gemsLevel > 0)
            {
                if (coinsLevel > 0)
                {
					coinCounter++;
					// The step number picks one of five coin sounds; later steps play none.
					switch(coinCounter)
					{
						case 1:
							ManagerAudio.managerAudio.StartSound("coin_A_grave");
						break;
						case 2:
							ManagerAudio.managerAudio.StartSound("coin_B");
						break;
						case 3:
							ManagerAudio.managerAudio.StartSound("coin_C#");
						break;
						case 4:
							ManagerAudio.managerAudio.StartSound("coin_E");
						break;
						case 5:
							ManagerAudio.managerAudio.StartSound("coin_D");
						break;
					}

					coinAnim.SetActive(true);
					coinAnim.GetComponent<Animator>().SetBool("Reward", rewardGemsCoins);

                    coinsLevel -= _coinsLevelAux;
                    // Float rounding can leave a sliver of the fifth step, over or under zero: that
                    // step takes it, so the counter ends at 0 and no sixth step pays.
                    if (coinsLevel < _coinsLevelAux / 2f)
                    {
                        // E.g. 7 coins give slices of 1.4, and any leftover after the fifth step
                        // is below 0.7, so it joins that slice.
                        _coinsLevelAux += coinsLevel;
                        coinsLevel = 0;
                    }

                    textCoins.text = coinsLevel.ToString();
                    // Each step moves its slice into the player's total, so the whole amount has
                    // been added when the loop ends.
                    ManagerPlayer.managerPlayer.coinsPlayer += _coinsLevelAux;
                }
				else
				{
					coinCounter = 0;
				}

                // The gem slice equals the full amount, so e.g. 3 gems are paid in the first step
                // with a single gem sound.
                if (gemsLevel > 0)
                {
					ManagerAudio.managerAudio.StartSound("gem");

					gemAnim.SetActive(true);
					gemAnim.GetComponent<Animator>().SetBool("Reward", rewardGemsCoins);
                    gemsLevel -= _gemsLevelAux;

                    textGems.text = gemsLevel.ToString();
                    ManagerPlayer.managerPlayer.gemsPlayer += _gemsLevelAux;
                }

				// Each step takes 0.2 s, so a five-slice coin payout lasts about one second.
				yield return new WaitForSeconds(0.2f);
				coinAnim.SetActive(false);
				gemAnim.SetActive(false);
            }
			// Clearing endCountStars stops Update from calling StartCountCoinsGems again.
			// endCountCoinsGems is what PanelRewardAnimal waits for.
			panelSecurity.SetActive(false);
            endCountStars = false;
            endCountCoinsGems = true;
        }
    #endregion
}
