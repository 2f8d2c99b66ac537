using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Script for selecting a Character and handing it over to the SessionConfiguration.
/// </summary>
public class CharacterSelector : MonoBehaviour
{
    /// <summary>
    /// Rewired action id of the menu scroll axis.
    /// </summary>
    private const int MenuScrollAction = RewiredConsts.Action.Move_Horizontal;
    /// <summary>
    /// Rewired action id of the menu action button.
    /// </summary>
    private const int MenuActionAction = RewiredConsts.Action.Jump;
    /// <summary>
    /// Axis value that has to be exceeded to scroll.
    /// </summary>
    private const float SelectionThreshold = 0.51f;

    #region Variable fields
    /// <summary>
    /// Instance of the current session config.
    /// </summary>
    private SessionConfiguration sessionConfiguration;
    /// <summary>
    /// List of all characters.
    /// </summary>
    public PlayableCharacters playableCharacters;
    /// <summary>
    /// Filtered List of the selectable characters for the player.
    /// </summary>
    public List<Character> characterList;

    /// <summary>
    /// The visual Icon for the selection.
    /// </summary>
    public Image selectionVisual;
    /// <summary>
    /// ImageObject for select confirmation.
    /// </summary>
    public GameObject ButtonVisual;

    // controller related fields

    /// <summary>
    /// The rewired controller id.
    /// </summary>
    public int playerID;
    /// <summary>
    /// Instance of the rewired player.
    /// </summary>
    private Player player;

    /// <summary>
    /// Determines if there has beeen input, used for one-click scrolls.
    /// </summary>
    private bool gotinput;

    /// <summary>
    /// True when the player has confirmed his choice.
    /// </summary>
    public bool ready;

    /// <summary>
    /// reference to the Faction selector script.
    /// </summary>
    public FactionSelector factionSelector;

    /// <summary>
    /// Index of the currently displayed character.
    /// </summary>
    [SerializeField]
    private int selection;
    #endregion


    #region Unity Functions
    /// <summary>
    /// References to instances.
    /// </summary>
    private void Start()
    {
        // Reading Instance creates a SessionConfiguration if none exists yet.
        sessionConfiguration = SessionConfiguration.Instance;
        player = ReInput.players.GetPlayer(playerID);
        selectionVisual.preserveAspect = true;
    }

    /// <summary>
    /// used for input gathering.
    /// </summary>
    private void Update()
    {
        // no input if player is ready.
        if (ready)
            return;

        // check left joystick values
        var scrollValue = player.GetAxis(MenuScrollAction);
        // The 0.51 threshold ignores small stick movement; only a push past it in either direction
        // scrolls.
        if (scrollValue < -SelectionThreshold || scrollValue > SelectionThreshold)
        {
            if (!gotinput)
            {
                // Rounding turns any value past the threshold into -1 or 1. For example, 0.8 gives
                // 1 and -0.6 gives -1.
                ScrollSelection(Mathf.RoundToInt(scrollValue));
                gotinput = true;
            }
        }

        // Scrolling again needs the axis back at exactly zero, so one push moves one step however
        // long it is held.
        if (scrollValue == 0f)
            gotinput = false;

        // check for action button
        if (player.GetButtonDown(MenuActionAction))
        {
            SelectCharacter();
        }
    }

    #endregion


    #region Class Methods

    /// <summary>
    /// Changes the displayed character, keeps in bounds.
    /// </summary>
    /// <param name="direction"> Either -1 or 1 depending on input </param>
    private void ScrollSelection(int direction)
    {
        // Wraps at both ends: with 4 characters, stepping left from 0 gives 3, and stepping right
        // from 3 gives 0.
        selection += direction;
        if (selection < 0)
            selection = characterList.Count - 1;

        if (selection > (characterList.Count - 1))
            selection = 0;

        GetCharacter();
    }

    /// <summary>
    /// Action method for when the player hit's the button.
    /// </summary>
    public void GetCharacter()
    {
        if (characterList != null)
        {
            Debug.Log(selection);
            selectionVisual.sprite = characterList[selection].CharacterAvatar;
        }

        // Once ready, the displayed character is written to the session again.
        if (ready)
            SelectCharacter();
    }

    public void SelectCharacter()
    {
        // Only the first confirmation shows the button visual and notifies the faction selector.
        // Later calls just overwrite the stored character.
        if (!ready)
        {
            ButtonVisual.SetActive(true);
            factionSelector.Ready(gameObject);
        }

        // playerID indexes characters, so that array needs an entry for every player id in use.
        sessionConfiguration.characters[playerID] = characterList[selection];
        ready = true;
    }

    #endregion
}
