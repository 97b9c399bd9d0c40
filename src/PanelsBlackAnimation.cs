using UnityEngine;

public class PanelsBlackAnimation : MonoBehaviour {

	#region Variables
		public static PanelsBlackAnimation panelsBlackAnimation;

		public GameObject canvasLevel;

		private Animator anim;

		private bool initAnimOpen;
		private bool inAnimOpen;
		private bool endAnimOpen;
	#endregion

	#region Init
		void Start () 
		{
			panelsBlackAnimation = this;

			anim = gameObject.GetComponent<Animator>();
		}
	#endregion

	#region Actions
	void Update () 
	{
		// The "close" trigger is set every frame once the tutorial ends, until EndAnimationPanels
		// starts the open animation.
		if(ManagerTutorials.managerTutorials.endTuto && !initAnimOpen)
		{	
			anim.SetTrigger("close");
		}

		if(initAnimOpen)
		{
			// Opening counts as finished once layer 0 has been in "Open" and left it; the level's
			// start panel is then shown and this cover hides itself.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Open"))
			{
				inAnimOpen = true;
			}
			else if(inAnimOpen)
			{
				endAnimOpen = true;
			}
		}

		if(endAnimOpen)
		{
			canvasLevel.GetComponent<ManagerButtons>().StartPanelIni();

			gameObject.SetActive(false);
		}
	}
	#endregion


	
	#region Details
		public void EndAnimationPanels(bool end)
		{			
			if(end)
			{
				anim.SetTrigger("open");
				initAnimOpen = end;
			}			
		}
	#endregion
}
