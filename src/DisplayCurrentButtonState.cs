/*
 * Colors and labels an on-screen toggle button to show the live state of the system it controls.
 * Each instance is set to one ButtonType, and every frame during play the switch polls the
 * matching flight, wiper, settings or cargo state and writes a background color and text. OnColor
 * and OffColor mark the usual on and off states; OtherColor is used only for reverse driving gear.
 */
using UnityEngine;

public class DisplayCurrentButtonState : MonoBehaviour
{
    public enum ButtonType
    {
        Engine,
        Wipers,
        Radio,
        CargoDoor,
        DrivingGear,
        LandingGear,
        CargoDrop
    }
    public ButtonType SelectedButtonType;

    public UISprite OnOffBG;
    public UILabel OnOffLabel;
    Color OnColor = new Color(0.168f, 0.741f, 0.168f);
    Color OffColor = new Color(0.7f, 0.168f, 0.168f);
    Color OtherColor = new Color(0.576f, 0.168f, 0.741f);

	void Update ()
    {
        if (LevelManager.Instance.ActiveLevelState != LevelManager.PlayerLevelStates.Ingame) { return; }

        switch (SelectedButtonType)
        {
            case ButtonType.Engine:
                if (FlightManager.Instance.IsEngineStarted)
                {
                    OnOffBG.color = OnColor;
                    OnOffLabel.text = "ON";
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "OFF";
                }
                break;

            case ButtonType.Wipers:
                // The wipers count as on only when a wiper manager exists and its rotation
                // interval is positive; with no manager the button reads OFF.
                if(WindscreenWiperManager.Instance != null && WindscreenWiperManager.Instance.RotationInterval > 0)
                {
                    OnOffBG.color = OnColor;
                    OnOffLabel.text = "ON";
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "OFF";
                }
                break;

            case ButtonType.Radio:
                // Follows the saved player setting for radio chatter.
                if (SaveDataManager.Instance.PlayerSettings.RadioChatterEnabled == true)
                {
                    OnOffBG.color = OnColor;
                    OnOffLabel.text = "ON";
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "OFF";
                }
                break;

            case ButtonType.CargoDoor:
                // The door reads OPEN whenever it is unlocked; the lock flag is the only state
                // checked.
                if (FlightManager.Instance.IsDoorLocked == false)
                {
                    OnOffBG.color = OnColor;
                    OnOffLabel.text = "OPEN";
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "CLOSED";
                }
                break;

            case ButtonType.DrivingGear:
                // In the air the driving gear shows IN FLIGHT whatever its direction; on the
                // ground forward and reverse get separate colors.
                if (FlightManager.Instance.IsOnGround)
                {
                   if(FlightManager.Instance.IsDrivingGearForward == true)
                    {
                        OnOffBG.color = OnColor;
                        OnOffLabel.text = "FORWARD";
                    }
                    else
                    {
                        OnOffBG.color = OtherColor;
                        OnOffLabel.text = "REVERSE";
                    }
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "IN FLIGHT";
                }
                break;

            case ButtonType.LandingGear:
                if (FlightManager.Instance.IsLandingGearDown == true)
                {
                    OnOffBG.color = OnColor;
                    OnOffLabel.text = "LOWERED";
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "RAISED";
                }
                break;

            case ButtonType.CargoDrop:
                // Checks run in priority order: no cargo shows EMPTY, a drop in progress shows
                // WAIT, then an unlocked door allows DROP CARGO, otherwise the label asks to open
                // the door. For example, with 2 units, no drop under way and the door locked, the
                // button shows OPEN CARGO DOOR.
                if (JeepDropManager.Instance.TotalCargo > 0)
                {
                    if (JeepDropManager.Instance.IsJeepDropping)
                    {
                        OnOffBG.color = OffColor;
                        OnOffLabel.text = "WAIT";
                    }
                    else if (FlightManager.Instance.IsDoorLocked == false)
                    {
                        OnOffBG.color = OnColor;
                        // The newline splits the text over two lines on the button.
                        OnOffLabel.text = "DROP\nCARGO";
                    }
                    else
                    {
                        OnOffBG.color = OffColor;
                        OnOffLabel.text = "OPEN\nCARGO DOOR";
                    }
                }
                else
                {
                    OnOffBG.color = OffColor;
                    OnOffLabel.text = "EMPTY";
                }
                break;
        }
	}
}
