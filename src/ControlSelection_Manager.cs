/*
 * Shows the control-selection prompt over a background and picks its wording.
 */
using UnityEngine;

public class ControlSelection_Manager : MonoBehaviour
{
    public static ControlSelection_Manager Instance;

    public GameObject ControlBackground;
    public GameObject ControlSelection;
    public GameObject ControlConfirm;

    void Awake() { Instance = this; }

    public UILabel SelectionLabel, ConfirmationLabel;

    public UISprite ConfirmationSprite;

	public string JoystickNGUIName = "JoystickExample";
	public string TiltNGUIName = "TiltExample";
	

	public void ShowCSM(bool DoShow)
	{
		ControlBackground.SetActive(DoShow);
	}
	
	public void ShowControlSelection(bool DoShow,int TypeOfShow=0)
	{
		// The background is turned on even when DoShow is false, and the crash count is reset on
		// every call.
		ShowCSM(true);
		ControlSelection.SetActive(DoShow);
        FlightManager.Instance.TotalChainedCrashes = 0;
		if (DoShow) {
			// Values other than 0, 1 and 2 keep whatever text the label already had.
			if (TypeOfShow==0) {
				SelectionLabel.text = "Select your controls!";
			} else if (TypeOfShow==1) {
				SelectionLabel.text = "Reselect your controls!";
			} else if(TypeOfShow==2){
                SelectionLabel.text = "You've been crashing a lot!\nWould you like to try switching controls?";
            }
		}
	}
}
