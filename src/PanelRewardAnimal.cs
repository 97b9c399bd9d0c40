/*
 * Each frame, enables the Button on this object's fourth child only while the PanelWin two levels
 * up reports that its coin and gem count has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelRewardAnimal : MonoBehaviour {

	#region Variables
		GameObject panelWin;

    #endregion

    #region Init 
        void Start () {
            // Cached once; the grandparent must carry a PanelWin component, as Update reads it
            // every frame.
            panelWin = gameObject.transform.parent.transform.parent.gameObject;
        }

    #endregion

    #region Actions
        void Update()
        {
            if (panelWin.GetComponent<PanelWin>().endCountCoinsGems)
            {
                gameObject.transform.GetChild(3).gameObject.GetComponent<Button>().interactable = true;
            }
            else
            {
                gameObject.transform.GetChild(3).gameObject.GetComponent<Button>().interactable = false;
            }
        }
    #endregion
}
