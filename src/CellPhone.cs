/*
 * Toggles a phone overlay with the Phone button and keeps exactly one of three app panels visible.
 * Opening sets the animator's isOpen flag, stops camera look, unlocks the cursor and always
 * returns to the vitals app; closing reverses all of this. The three private flags are the only
 * app state: the public selector methods set them, and ShowApplications, run every frame, copies
 * them onto the panels and their button labels.
 */
using TMPro;
using UnityEngine;

public class CellPhone : MonoBehaviour
{
    private bool _showQuestApp = false;
    private bool _showMapApp = false;

    #region Components
    public PLAYER_Camera playerCamera;
    public Animator animator;
    #endregion
    /// <summary>
    /// Indexed in step with apps: 0 vitals, 1 quests, 2 map; both arrays need at least three
    /// entries or ShowApplications goes out of range every frame.
    /// </summary>
    public TMP_Text[] appButtonsText;
    public GameObject[] apps;

    void Start()
    {
        ShowApplications();
    }

    void Update()
    {
        if (Input.GetButtonDown("Phone"))
        {
            _showPhone = !_showPhone;
            ShowPhone();
        }

        ShowApplications();
    }

    private bool _showPhone = false;

    private void ShowPhone()
    {
        if (_showPhone)
        {
            animator.SetBool("isOpen", true);
            if(playerCamera != null)
            {
                // Disabling the look component stops mouse movement from turning the view while
                // the phone is open.
                playerCamera.enabled = false;
            }
            Cursor.lockState = CursorLockMode.None;
            VitalApplication();
        }
        else
        {
            animator.SetBool("isOpen", false);
            if (playerCamera != null)
            {
                playerCamera.enabled = true;
            }
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    private bool _showVitalApp = true;

    private void ShowApplications()
    {
        // The selected app is shown with its label red; every other panel is hidden and its label
        // set white.
        if(_showVitalApp)
        {
            apps[0].SetActive(true);
            appButtonsText[0].color = Color.red;
        }
        else
        {
            apps[0].SetActive(false);
            appButtonsText[0].color = Color.white;
        }
        if(_showQuestApp)
        {
            apps[1].SetActive(true);
            appButtonsText[1].color = Color.red;
        }
        else
        {
            apps[1].SetActive(false);
            appButtonsText[1].color = Color.white;
        }
        if(_showMapApp)
        {
            apps[2].SetActive(true);
            appButtonsText[2].color = Color.red;
        }
        else
        {
            apps[2].SetActive(false);
            appButtonsText[2].color = Color.white;
        }
    }

    public void VitalApplication()
    {
        _showVitalApp = true;
        _showQuestApp = false;
        _showMapApp = false;
    }

    public void QuestApplication()
    {
        _showVitalApp = false;
        _showQuestApp = true;
        _showMapApp = false;
    }

    public void MapApplication()
    {
        _showVitalApp = false;
        _showQuestApp = false;
        _showMapApp = true;
    }
}
