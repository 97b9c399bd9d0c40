/*
 * Runs a horizontal page carousel. Start puts page 0 in the centre slot and every other page in
 * the right slot. Button presses or a swipe change pagePresent and raise a direction flag. Update
 * then glides the pages a step each frame until they settle. While pages move, isMove blocks new
 * input. VerifyPage keeps the back and forward buttons in step with whether the current page is
 * the first or the last.
 */
using UnityEngine;

public class PanelScroll : MonoBehaviour {
	#region Variables
		/// <summary>
		/// Ordered pages; index 0 is shown first.
		/// </summary>
		public GameObject[] pages;
		[HideInInspector]
		public int pagePresent;

		/// <summary>
		/// Distance of the side slots from the centre; Start only picks button tags when it is 2000
		/// or 800.
		/// </summary>
		public float posAuxX;

		private bool left;
		private bool right;
		private bool isMove;
			private float mousePosIniX;
			private float mousePosFinX;

		/// <summary>
		/// Left, centre and right slot positions, in that order.
		/// </summary>
		private Vector3[] positionsAux = new Vector3[3];
		private GameObject[] buttonScroll = new GameObject[2];
	#endregion

	#region Init 
		void Start () 
		{
			if(posAuxX == 2000)
			{
				buttonScroll[0] = GameObject.FindGameObjectWithTag("ButtonScroll/Back");
				buttonScroll[1] = GameObject.FindGameObjectWithTag("ButtonScroll/Ford");
			}
			else if(posAuxX == 800)
			{
				buttonScroll[0] = GameObject.FindGameObjectWithTag("Panel/Tutorials/ScrollBack");
				buttonScroll[1] = GameObject.FindGameObjectWithTag("Panel/Tutorials/ScrollFord");
			}

			pagePresent = 0;

			positionsAux[0] = new Vector3(-posAuxX,0,0);
			positionsAux[1] = new Vector3(0,0,0);
			positionsAux[2] = new Vector3(posAuxX,0,0);

			isMove = false;
			// With a single page, isMove stays true so every button press and swipe is ignored,
			// and both buttons are hidden.
			if(pages.Length > 1)
			{
				for(int a = 0; a < pages.Length; a ++)
				{
					if(a == 0)
					{
						pages[a].transform.localPosition = positionsAux[1];
					}
					else
					{
						pages[a].transform.localPosition = positionsAux[2];
					}
				}
				// Page 0 is first, so the back button starts hidden.
				buttonScroll[0].SetActive(false);			
			}
			else
			{
				isMove = true;
				buttonScroll[0].SetActive(false);	
				buttonScroll[1].SetActive(false);
			}
		}
	#endregion

	#region Actions
		void Update () 
		{
			// When both flags are set, left wins; ActiveLeft and ActiveRight each clear the other
			// flag.
			if(left)
			{
				Left();
			}
			else if(right)
			{
				Right();
			}
		}


		public void ActiveLeft()
		{
			if(!isMove)
			{
				// Going back lowers the index, clamped at 0; Left then brings this page to the
				// centre and pushes the next one out to the right.
				pagePresent --;
				if(pagePresent <= 0)
				{
					pagePresent = 0;
				}
				ManagerAudio.managerAudio.StartSound("slide");
				right = false;
				left = true;
			}
		}

		public void ActiveRight()
		{
			if(!isMove)
			{
				// Going forward raises the index, clamped at the last page.
				pagePresent ++;
				if(pagePresent >= pages.Length-1)
				{
					pagePresent = pages.Length-1;
				}  
				ManagerAudio.managerAudio.StartSound("slide");
				left = false;
				right = true;
			}
		} 

		/// <summary>
		/// Each frame covers 30% of the remaining distance. The move ends when both pages are
		/// within 1 unit of their slots; with posAuxX 2000, about 22 frames, since 2000 × 0.7^22
		/// &lt; 1.
		/// </summary>
		public void Left()
		{
			// Called every frame of the glide, so the clamp and the button state are applied
			// before pages are indexed.
			VerifyPage();

			isMove = true;
			pages[pagePresent+1].transform.localPosition = Vector3.Lerp(pages[pagePresent+1].transform.localPosition, positionsAux[2], 0.3f);
			pages[pagePresent].transform.localPosition = Vector3.Lerp(pages[pagePresent].transform.localPosition, positionsAux[1], 0.3f);

			if(Vector3.Distance(pages[pagePresent+1].transform.localPosition, positionsAux[2]) < 1 && Vector3.Distance(pages[pagePresent].transform.localPosition, positionsAux[1]) < 1)
			{
				isMove = false;
				left = false;
			}			
		} 

		/// <summary>
		/// Mirror of Left: the previous page goes to the left slot and the current page comes to
		/// the centre.
		/// </summary>
		public void Right()
		{

			VerifyPage();
			isMove = true;
			pages[pagePresent-1].transform.localPosition = Vector3.Lerp(pages[pagePresent-1].transform.localPosition, positionsAux[0], 0.3f);
			pages[pagePresent].transform.localPosition = Vector3.Lerp(pages[pagePresent].transform.localPosition, positionsAux[1], 0.3f);

			if(Vector3.Distance(pages[pagePresent-1].transform.localPosition, positionsAux[0]) < 1 && Vector3.Distance(pages[pagePresent].transform.localPosition, positionsAux[1]) < 1)
			{
				isMove = false;
				right = false;
			}	
		} 

		public void PointerDown()
		{
			if(!isMove)
			{
				mousePosIniX = Input.mousePosition.x; 
			}
		}

		/// <summary>
		/// Pulls the current page halfway toward a local x equal to the pointer's screen x, once
		/// for each drag event.
		/// </summary>
		public void Drag()
		{
			if(!isMove)
			{
				mousePosFinX = Input.mousePosition.x; 

				pages[pagePresent].transform.localPosition = Vector3.Lerp(pages[pagePresent].transform.localPosition, new Vector3(mousePosFinX,0,0), 0.5f);
			}
		}

		/// <summary>
		/// A drag of more than 1 pixel to the right goes back a page, and one to the left goes
		/// forward. A shorter drag moves the page once, halfway back toward the centre.
		/// </summary>
		public void EndDrag()
		{
			if(mousePosFinX - mousePosIniX > 1f)
			{
				ActiveLeft();
			}
			else if(mousePosFinX - mousePosIniX < -1f)
			{
				ActiveRight();
			}
			else
			{
				pages[pagePresent].transform.localPosition = Vector3.Lerp(pages[pagePresent].transform.localPosition, positionsAux[1], 0.5f);
			}
		}
	#endregion	

	#region Verify Limits
		/// <summary>
		/// buttonScroll[0] (back) shows unless on the first page, and buttonScroll[1] (forward)
		/// shows unless on the last page. Out-of-range indexes are clamped first.
		/// </summary>
		void VerifyPage()
		{
			if(pagePresent <= 0 || pagePresent >= pages.Length-1)
			{
				if(pagePresent <= 0)
				{
					pagePresent = 0;
					buttonScroll[1].SetActive(true);
					buttonScroll[0].SetActive(false);
				}
				if(pagePresent >= pages.Length-1)
				{
					pagePresent = pages.Length-1;
					buttonScroll[0].SetActive(true);
					buttonScroll[1].SetActive(false);
				}
			}
			else
			{
				buttonScroll[0].SetActive(true);
				buttonScroll[1].SetActive(true);
			}
		}
	#endregion
}
