/*
 * Base behaviour for a tappable tk2d button. It finds its sprite, sliced sprite, text mesh and
 * text script on itself or its children, ignoring any tagged "Special", and keeps them once found.
 * Input arrives through ComputeInput as an InputEnum code, which moves objState between NONE and
 * INPUT_HOVER and calls Activate on press or release depending on two flags. Activate reports to
 * the HUD script, plays a random iTween punch, and schedules OnActivationDone after the longest
 * punch; that callback restores scale and colour and re-enables input. Colours come from the HUD
 * script unless gradient overrides are set, and the music and sound buttons show an inactive
 * colour when disabled.
 */
using UnityEngine;

public class Clickable : BaseObjectScript

{
    /// <summary>
    /// When false, Start hides the button's visuals and collider and makes it unclickable.
    /// </summary>
    public bool clickableOnStart = true;

    /// <summary>
    /// Activate does nothing while this is false. SetActiveAndVisible keeps it in step with
    /// visibility.
    /// </summary>
    [HideInInspector]
    public bool isClickable = true;

    /// <summary>
    /// Holds ClickStateEnum values as an int; this class assigns only NONE and INPUT_HOVER.
    /// </summary>
    private int objState;
    /// <summary>
    /// True from Activate until OnActivationDone. While it is set, ComputeInput ignores all input
    /// and Activate returns without doing anything, so a button cannot fire twice during its punch.
    /// </summary>
    private bool isActive;
    [HideInInspector]
    public Color originalButtonColor = Color.white;
    public bool useUniversalTextColor = true;
    public Color topColorOverride = Color.white;
    public Color bottomColorOverride = Color.white;

    public bool fadeButtonInWhileTyping = false;

    /// <summary>
    /// Recorded in Start; ResetElement eases back to it after a punch scale.
    /// </summary>
    Vector3 originalScale;

    public TextScript_DR associatedTextScript;
    public tk2dTextMesh specialTextMesh;
    public tk2dSprite specialSprite;
    [HideInInspector]
    public bool doneLoading = false;

    private tk2dSprite _sprite;
    /// <summary>
    /// Searches the object itself first, then its children. A found sprite tagged "Special" is not
    /// stored, so the getter returns null and searches again on every access.
    /// </summary>
    public tk2dSprite sprite
    {
        get
        {
            if (_sprite == null)
            {
                tk2dSprite testSprite = gameObject.GetComponent<tk2dSprite>();
                if (testSprite == null)
                {
                    //Look in the child for the sprite...
                    testSprite = gameObject.GetComponentInChildren<tk2dSprite>();
                }
                if (testSprite != null && testSprite.tag != "Special")
                {
                    _sprite = testSprite;
                }
            }
            return _sprite;
        }
        set { _sprite = value; }
    }

    private tk2dSlicedSprite _spriteSliced;
    /// <summary>
    /// Same lookup as sprite, but without the "Special" tag filter.
    /// </summary>
    public tk2dSlicedSprite spriteSliced
    {
        get
        {
            if (_spriteSliced == null)
            {
                tk2dSlicedSprite testSprite = gameObject.GetComponent<tk2dSlicedSprite>();
                if (testSprite == null)
                {
                    //Look in the child for the sprite...
                    testSprite = gameObject.GetComponentInChildren<tk2dSlicedSprite>();
                }
                if (testSprite != null)
                {
                    _spriteSliced = testSprite;
                }
            }
            return _spriteSliced;
        }
        set { _spriteSliced = value; }
    }

    private tk2dTextMesh _textMesh;
    /// <summary>
    /// Same lookup and "Special" filter as sprite, for the text mesh.
    /// </summary>
    public tk2dTextMesh textMesh
    {
        get
        {
            if (_textMesh == null)
            {
                tk2dTextMesh testTextMesh = gameObject.GetComponent<tk2dTextMesh>();
                if (testTextMesh == null)
                {
                    //Look in the child for the sprite...
                    testTextMesh = gameObject.GetComponentInChildren<tk2dTextMesh>();
                }
                if (testTextMesh != null && testTextMesh.tag != "Special")
                {
                    _textMesh = testTextMesh;
                }
            }
            return _textMesh;
        }
        set { _textMesh = value; }
    }

    private TextScript_DR _textScript;
    /// <summary>
    /// Same lookup and "Special" filter, for the text script.
    /// </summary>
    public TextScript_DR textScript
    {
        get
        {
            if (_textScript == null)
            {
                TextScript_DR testTextScript = gameObject.GetComponent<TextScript_DR>();
                if (testTextScript == null)
                {
                    //Look in the child for the sprite...
                    testTextScript = gameObject.GetComponentInChildren<TextScript_DR>();
                }
                if (testTextScript != null && testTextScript.tag != "Special")
                {
                    _textScript = testTextScript;
                }
            }
            return _textScript;
        }
        set { _textScript = value; }
    }

    public string buttonSpriteName_normal;
    public string buttonSpriteName_hover;

    public bool useGradientOverrides = false;
    public bool activateOnInputDown;
    public bool activateOnInputUp;
    public float clickPunchRotMin, clickPunchRotMax;
    public float clickPunchScaleMin, clickPunchScaleMax;
    public float activationTimeMin, activationTimeMax;

    public bool invertYPunchScale = true;

    void Awake()
    {
        iTween.Init(gameObject);
    }

    protected override void Start()
    {
        base.Start();

        originalScale = transform.localScale;

        // Takes the starting colour from a plain sprite first, then from a sliced one.
        // SetButtonColor then overwrites a sliced sprite's colour with the HUD's up colour.
        if (sprite != null)
        {
            originalButtonColor = sprite.color;
        }
        else if (spriteSliced != null)
        {
            originalButtonColor = spriteSliced.color;
        }
        SetButtonColor();

        // Starts in the non-hover look, with the normal sprite name and the up colour.
        SetHoverActive(false);

        if (!clickableOnStart)
        {
            //This was false, turn off the text / sprite and render off
            SetActiveAndVisible(false);
        }

        // Buttons are recognised by object name so the HUD can set the labels of the music and
        // sound toggles.
        if (name == "button_Music")
        {
            theHudScript.SetMusicButtonText(this);
        }
        else if (name == "button_Sound")
        {
            theHudScript.SetSoundButtonText(this);
        }

        // Marks that Start has finished and the cached visuals and colours are ready.
        doneLoading = true;
    }

    public void SetButtonColor()
    {
        // Pause, slot and level buttons keep their own colours. Contains is case-sensitive, so
        // names like "slot3" or "button_Level12" return early here.
        if (name == "button_Pause")
        {
            return;
        }

        if (name.Contains("slot") || name.Contains("button_Level"))
        {
            return;
        }

        // Only a sliced sprite receives the HUD up colour; a plain sprite is left unchanged.
        Color buttonColor = theHudScript.color_buttonUp;
        if (spriteSliced != null)
        {
            spriteSliced.color = buttonColor;
        }
    }

    public void SetTextColors()
    {
        if (textMesh == null)
        {
            return;
        }

        // Does nothing unless one of the two colour modes is on.
        if (useUniversalTextColor == false && useGradientOverrides == false)
        {
            return;
        }

        // Gradient overrides take priority over the HUD's universal colours. A disabled music or
        // sound setting replaces both the top and bottom colours with the inactive colour.
        Color topColor = useGradientOverrides ? topColorOverride : theHudScript.buttonTextColorTop;
        if (name == "button_Music" && !theMainScript.GetMusicEnabled())
        {
            topColor = theHudScript.buttonTextcolorInactive;
        }
        else if (name == "button_Sound" && !theMainScript.GetSoundEnabled())
        {
            topColor = theHudScript.buttonTextcolorInactive;
        }

        textMesh.color = topColor;
        Color bottomColor = useGradientOverrides ? bottomColorOverride : theHudScript.buttonTextColorBottom;
        if (name == "button_Music" && !theMainScript.GetMusicEnabled())
        {
            bottomColor = theHudScript.buttonTextcolorInactive;
        }
        else if (name == "button_Sound" && !theMainScript.GetSoundEnabled())
        {
            bottomColor = theHudScript.buttonTextcolorInactive;
        }
        // Commit rebuilds the tk2d text mesh so the colour changes become visible.
        textMesh.color2 = bottomColor;
        textMesh.Commit();
    }

    public void ComputeInput(int inputType)
    {
        // Input is dropped while an activation is in progress.
        if (isActive)
        {
            return;
        }

        // NONE ends hover, NEWLYDOWN and NEWLYUP go to the press and release handlers, and HELD
        // enters hover on its first frame and stays in it after that. Any other code is ignored.
        switch (inputType)
        {
            case (int)InputEnum.NONE:
                OnInputHoverExit();
                break;
            case (int)InputEnum.NEWLYDOWN:
                OnInputDown();
                break;
            case (int)InputEnum.NEWLYUP:
                OnInputUp();
                break;
            case (int)InputEnum.HELD:
                // objState decides whether a held input counts as entering hover or staying in it.
                if (objState == (int)ClickStateEnum.INPUT_HOVER)
                {
                    OnInputHoverStay();
                }
                else
                {
                    OnInputHoverEnter();
                }
                break;
        }
    }

    void OnInputDown()
    {
        if (activateOnInputDown)
        {
            Activate();
        }
    }

    void OnInputStay()
    {
    }

    void OnInputUp()
    {
        if (activateOnInputUp)
        {
            Activate();
        }
    }

    void OnInputHoverEnter()
    {
        // The guard makes SetHoverActive(true) run once per hover rather than every held frame.
        if (objState != (int)ClickStateEnum.INPUT_HOVER)
        {
            objState = (int)ClickStateEnum.INPUT_HOVER;
            SetHoverActive(true);
        }
    }

    void OnInputHoverStay()
    {
        if (objState == (int)ClickStateEnum.INPUT_HOVER)
        {
        }
    }

    void OnInputHoverExit()
    {
        if (objState == (int)ClickStateEnum.INPUT_HOVER)
        {
            objState = (int)ClickStateEnum.NONE;
            SetHoverActive(false);
        }
    }

    public void Activate()
    {
        if (!isActive && isClickable)
        {
            float activateTime = 0;

            // Set before any other work so calls made during the activation, including re-entrant
            // ones, are rejected.
            isActive = true;
            // When the HUD does not handle this object (returns false), the parent object is
            // offered instead. The parent's result is not checked.
            if (theHudScript.ComputeClickableActivation(gameObject) == false)
            {
                //Sometimes we need to compute the parents...
                if (gameObject.transform.parent != null)
                {
                    // The parent check above prevents a null reference for top-level objects.
                    theHudScript.ComputeClickableActivation(gameObject.transform.parent.gameObject);
                }
            }

            //Kill / interaction
            activateTime = PunchButton();

            // Only the look is reset here; objState stays INPUT_HOVER until ResetElement.
            if (objState == (int)ClickStateEnum.INPUT_HOVER)
            {
                SetHoverActive(false);
            }

            // Delay equals the longest punch, or 0 when no punch is configured.
            Invoke("OnActivationDone", activateTime);
        }
    }

    private void SetHoverActive(bool enabled)
    {
        // Hover swapping needs both sprite names. If either is empty, neither the HUD hover action
        // nor the sprite change happens.
        if (buttonSpriteName_normal == string.Empty || buttonSpriteName_hover == string.Empty)
        {
            //Hover button was never set.. bail out
            return;
        }

        //Compute the actions for the hoverbutton
        theHudScript.ActivateHover(gameObject, enabled);

        // Hover shows the hover sprite with the HUD down colour; leaving hover restores the normal
        // sprite and the up colour. This applies only to sliced sprites.
        if (enabled)
        {
            if (buttonSpriteName_hover != string.Empty)
            {
                if (spriteSliced != null)
                {
                    spriteSliced.spriteId = spriteSliced.GetSpriteIdByName(buttonSpriteName_hover);
                    spriteSliced.color = theHudScript.color_buttonDown;
                }


            }
        }
        else
        {
            if (buttonSpriteName_normal != string.Empty)
            {
                if (spriteSliced != null)
                {
                    spriteSliced.spriteId = spriteSliced.GetSpriteIdByName(buttonSpriteName_normal);
                    spriteSliced.color = theHudScript.color_buttonUp;
                }
            }
        }
    }

    void OnActivationDone()
    {
        ResetElement();
    }

    /// <summary>
    /// Each punch runs only if its min or max is nonzero. Its amount is random in that range with a
    /// random sign, and its duration is random in the activation range. For example, rotation 5..10
    /// and times 0.3..0.5 might give a -7 degree punch over 0.4 s; a scale punch of 0.45 s makes
    /// the method return 0.45, the longer of the two.
    /// </summary>
    public float PunchButton()
    {
        float punchNum = 0;
        float punchTime = 0;
        float buttonDoneTime = 0;
        if (clickPunchRotMin != 0 || clickPunchRotMax != 0)
        {
            punchNum = Random.Range(clickPunchRotMin, clickPunchRotMax);
            if (Random.value > 0.5f)
            {
                punchNum = -punchNum;
            }
            punchTime = Random.Range(activationTimeMin, activationTimeMax);
            buttonDoneTime = punchTime;
            iTween.PunchRotation(gameObject, new Vector3(0f, 0f, punchNum), punchTime);
        }
        if (clickPunchScaleMin != 0 || clickPunchScaleMax != 0)
        {
            punchNum = Random.Range(clickPunchScaleMin, clickPunchScaleMax);
            if (Random.value > 0.5f)
            {
                punchNum = -punchNum;
            }
            Vector3 punchScale = new Vector3(punchNum, punchNum, 0f);
            // Negates the x component, so x and y punch in opposite directions.
            if (invertYPunchScale)
            {
                punchScale.x = -punchScale.x;
            }
            punchTime = Random.Range(activationTimeMin, activationTimeMax);
            // Keeps the longer of the two punch durations for the returned delay.
            if (punchTime > buttonDoneTime)
            {
                buttonDoneTime = punchTime;
            }
            iTween.PunchScale(gameObject, punchScale, punchTime);
        }
        return buttonDoneTime;
    }

    /// <summary>
    /// Re-enables input, clears hover, eases the scale back to the Start value over 0.3 s, and
    /// reapplies the HUD button colour.
    /// </summary>
    void ResetElement()
    {
        isActive = false;
        objState = (int)ClickStateEnum.NONE;

        Vector3 newScale = originalScale;
        iTween.ScaleTo(gameObject,
                       iTween.Hash("x", newScale.x, "y", newScale.y, "z", newScale.z,
                                                "easeType", "easeOutSine",
                                                "time", 0.30f));
        SetButtonColor();
    }

    public void SetSpriteColor(Color newColor)
    {
        if (sprite != null)
        {
            sprite.color = newColor;
        }
    }

    public virtual void SetHighlighted(bool highlight)
    {
    }

    /// <summary>
    /// Toggles clickability together with the renderers of every visual found and the collider.
    /// Visuals tagged "Special" are not found by the getters, so they are left as they are.
    /// </summary>
    public void SetActiveAndVisible(bool visible)
    {
        isClickable = visible;
        if (textMesh != null)
        {
            textMesh.renderer.enabled = visible;
        }
        if (sprite != null)
        {
            sprite.renderer.enabled = visible;
        }
        if (spriteSliced != null)
        {
            spriteSliced.renderer.enabled = visible;
        }
        if (collider != null)
        {
            collider.enabled = visible;
        }
    }
}
