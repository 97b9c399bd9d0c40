/*
 * On Start, copies each tutorial prefab's sprite and view flag onto the tutorial button at the
 * same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTutorial : MonoBehaviour {

	#region Variables
		public GameObject[] buttonsTutos;
	#endregion

	#region Init 
		void Start () 
		{
			SetFeaturesTutos();
		}

		void SetFeaturesTutos()
		{
			// buttonsTutos[a] pairs with prefabsTutorials[a], so the prefab list needs at least as
			// many entries as there are buttons.
			for(int a = 0; a < buttonsTutos.Length; a++)
			{
				buttonsTutos[a].GetComponent<Image>().sprite = ManagerTutorials.managerTutorials.prefabsTutorials[a].gameObject.GetComponent<FeaturesTutorials>().buttonTuto;

				buttonsTutos[a].GetComponent<Button>().interactable = ManagerTutorials.managerTutorials.prefabsTutorials[a].gameObject.GetComponent<FeaturesTutorials>().view;
			}
		}
	#endregion
}
