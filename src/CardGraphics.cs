/*
 * Drives how a single card looks on screen. It reads the shared CardData record and sets the
 * card's sprites, texts, frames and particle effects from it, and it plays animations when asked.
 * Game logic sends CardAnimationInstruction objects to ExecuteAnimationInstruction, which mostly
 * waits for each instruction's delay in a coroutine and then calls one private drawing method, so
 * instructions given staggered delays play in sequence. Visual state lives partly in components
 * referenced through public fields and partly in a few objects this class creates and destroys
 * itself, namely the constant effect particles and the portal. thisCardData must be set through
 * InitialiseAndCreateVisuals before anything else runs, and CreateOrRefreshVisuals can be rerun at
 * any time to rebuild everything from the data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardGraphics : MonoBehaviour
{
    /// <summary>
    /// Each value names one request that ExecuteAnimationInstruction can act on; NULL has no case
    /// there and does nothing, and the MARK_FRAME values have explicit cases that also do nothing.
    /// </summary>
    public enum AnimationType { 
        NULL,
        REFRESH_VISUALS,
        PORTAL_BLACK_TEXTURE, SHOW_PORTAL_MESSAGE,
        MARK_FRAME_DEFAULT,MARK_FRAME_CHARACTER,MARK_FRAME_QUED,MARK_FRAME_ENERGIZED_ON,MARK_FRAME_ENERGIZED_OFF,
        HIDE_HEALTH, SHOW_HEALTH, HEALTH_TEXT_INCREASE, HEALTH_TEXT_DECREASE, BONUS_TEXT_INCREASE, BONUS_TEXT_DECREASE, BOMB_SHOW_NEW_SPRITE, MAX_HEALTH_INCREASE, ATTACK_TEXT_INCREASE, ATTACK_TEXT_DECREASE,
        CHARACTER_RECIEVED_NEW_WEAPON, CHARACTER_USED_WEAPON_AND_IT_REMAINED, CHARACTER_USED_WEAPON_AND_IT_BROKE,IMAGE_ROTATED_90_DEGREES,SHOW_CORRECT_TRAP_SPIKES,OPEN_CHEST,
        SPIDER_HIDE, SPIDER_SHOW,
        MOVE_CTHULHU_EYE,
        CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE,
        HURRICANE_EFFECT, HEALING_EFFECT, SUCKING_BLOOD, STEALING_GOLD,
        SWORD_SLASH_LEFT_TO_RIGHT_1, SWORD_ATTACK_FROM_ABOVE,
        MACE_COMMON, MACE_TO_RUBIES,
        FIRE_WAND_SHOOTING_EFFECT, ICE_WAND_SHOOTING_EFFECT, POISON_WAND_SHOOTING_EFFECT, HEALING_SHOOTING_EFFECT,
        FIRE_WAND_EXPLOSION_ON_HIT, ICE_WAND_EXPLOSION_ON_HIT, POISON_WAND_EXPLOSION_ON_HIT,
        FIRE_IMPLOSION, ICE_IMPLOSION, POISON_IMPLOSION,
        BOMB_EXPLOSION, GOOD_BOMB_EXPLOSION, POISON_BOMB_EXPLOSION, DYNAMITE_EXPLOSION,
        ROTATING_TRAP_DIRECTIONAL_FIRE,
        SWITCH_TO_POISON_CONSTANT_EFFECT, SWITCH_TO_HEALING_CONSTANT_EFFECT, SWITCH_TO_BURNING_CONSTANT_EFFECT, TURN_OFF_ALL_CONSTANT_EFFECTS,
        POISON_HIT, FIRE_HIT,
        ORE_EFFECT,DRAW_ORE_BASED_ON_STAGE, REDRAW_GOBLIN_SPRITE, REDRAW_CHARACTER_CACTUS_SPRITE, PHOENIX_EFFECT,
        SHOW_TUTORIAL_ARROW_UP, SHOW_TUTORIAL_ARROW_LEFT, SHOW_TUTORIAL_ARROW_RIGHT,SHOW_TUTORIAL_ARROW_DOWN, CACTUS_SPIKE,SHOW_PROPER_SPRITE,
        HEALTH_POWER, DAMAGE_POWER, WEAPON_BUFF_POWER,BONUS_BUFF_POWER, ARROW_TRAIL_FROM_CHARACTER_TO_TARGET,ARROW_HIT,
        MOVED,RECIEVED_DAMAGE_AND_LIVED,RECIEVED_DAMAGE_AND_DIED,CHANGED,GOT_HIT};

    /// <summary>
    /// The card's data record, read at the moment each drawing method runs. Because delayed
    /// animations read it only after their wait, a HEALTH_TEXT_INCREASE queued with a 0.5 second
    /// delay shows the health the card has half a second later, not the value it had when the
    /// instruction was made.
    /// </summary>
    public CardData thisCardData;

    /// <summary>
    /// Animator on the main camera, found in Awake; the bomb explosion methods fire its "Explosion"
    /// trigger and the mace effect fires "Explosion2".
    /// </summary>
    Animator cameraAnimator;


    public GameObject mainSpriteContainer;
    public GameObject mainSpriteGameobject;
    public GameObject cactusEyesGameObject;
    public Transform mainspriteTransform;
    public SpriteRenderer mainSpriteRenderer;
    public Animator mainSpriteAnimator;

    /// <summary>
    /// Parent for particle effects that must follow the card, such as constant effects, healing,
    /// hits and the portal; its animator plays the movement, hit, death, appear and turn motions.
    /// </summary>
    public GameObject objectForAnimations;
    public Animator objectForAnimationsAnimator;
    /// <summary>
    /// Overlay sprite shared by the spider web and the Cthulhu eye; every refresh hides it, and
    /// ChangeMainSpriteByMakingItSmallAndLage hides it too.
    /// </summary>
    public SpriteRenderer secondSpriteRenderer;
    /// <summary>
    /// This class only ever disables this renderer, inside TurnOffAllConstantEffects.
    /// </summary>
    public SpriteRenderer effectSquareSprite;

    public SpriteRenderer mainCharacterWeaponSpriteRenderer;
    public Animator weaponSpriteAnimator;

    public SpriteRenderer frameSpriteRenderer;
    public SpriteRenderer heartSpriteRenderer;

    /// <summary>
    /// Text objects carrying both a TextMesh and an Animator; both components are fetched with
    /// GetComponent each time they are used.
    /// </summary>
    public GameObject healthText;
    public GameObject mainCharacterWeaponText;
    public GameObject bonusText;

    /// <summary>
    /// The transform that MoveTransform slides across the board; each move computes its end point
    /// from this transform's current world position.
    /// </summary>
    public Transform rootObjectTransform;

    public GameObject nameTextObject;
    public TextMesh NameTextMesh;

    public GameObject bombTimerTextObject;
    public TextMesh bombTimerTextMesh;


    /// <summary>
    /// Handle to the running constant particle effect of each kind, or null when none runs. At most
    /// one object per kind exists, because a start method creates one only when its field is null
    /// and TurnOffAllConstantEffects destroys and clears all three.
    /// </summary>
    GameObject healingConstantparticleGameObject;
    GameObject poisonConstantparticleGameObject;
    GameObject fireConstantparticleGameObject;
    /// <summary>
    /// Portal particle object created by ShowProperSprite for PORTAL cards. It is destroyed before
    /// each refresh and whenever an ordinary sprite is drawn, so a card holds at most one.
    /// </summary>
    GameObject portalGameObject;

    /// <summary>
    /// CARDS component from the GameManager; it supplies sprite sizes and BombsList.
    /// </summary>
    CARDS cards;

    public LevelControl levelControl;
    public LogicHelperMethods logicHelperMethods;
    public MenuManager menuManager;
    public CardDimentions cardDimentions;

    /// <summary>
    /// Every manager reference is looked up on a scene object named "GameManager", and the camera
    /// animator on Camera.main. If either object is missing at Awake, GetComponent is called on
    /// null and throws. The constant effect handles start cleared so that the first start call
    /// creates its object.
    /// </summary>
    void Awake()
    {
        menuManager = GameObject.Find("GameManager").GetComponent<MenuManager>();
        cardDimentions = GameObject.Find("GameManager").GetComponent<CardDimentions>();
        levelControl = GameObject.Find("GameManager").GetComponent<LevelControl>();
        logicHelperMethods = GameObject.Find("GameManager").GetComponent<LogicHelperMethods>();
        healingConstantparticleGameObject = null;
        poisonConstantparticleGameObject = null;
        fireConstantparticleGameObject = null;
        cameraAnimator = Camera.main.GetComponent<Animator>();
        cards = GameObject.Find("GameManager").GetComponent<CARDS>();

    }


    /// <summary>
    /// Entry point once the card object exists. It stores the data record that every other method
    /// reads, then builds the full visuals, so it must run before any drawing or animation call.
    /// </summary>
    public void InitialiseAndCreateVisuals(CardData cardData) {
        thisCardData = cardData;
        CreateOrRefreshVisuals();
    }

    /// <summary>
    /// Rebuilds the whole look from thisCardData and can be rerun, for example through
    /// REFRESH_VISUALS. The order matters. Texts and particles are reset first. The material is
    /// reset to Standard before the spider branch may swap it. The portal is destroyed before
    /// ShowProperSprite may recreate it. Every optional element is hidden before the switch on card
    /// type turns on only what that type uses.
    /// </summary>
    public void CreateOrRefreshVisuals() {
        ShowOrHideBombText();
        ShowOrHideNameText();


        // Clearing the portal and the constant effects here means a card that changed subtype or
        // effect does not keep the old particles.
        Destroy(portalGameObject);
        TurnOffAllConstantEffects();
        // Only HEALING, POISONED and BURNING have a constant particle effect; any other effect
        // value leaves the card with none, because all of them were turned off just above.
        switch (thisCardData.currentEffect)
        {
            case CardData.CardCurrentEffect.HEALING: TurnOffAllConstantEffects(); StartConstantHealingEffect();  break;
            case CardData.CardCurrentEffect.POISONED: TurnOffAllConstantEffects(); StartConstantPoisonEffect(); break;
            case CardData.CardCurrentEffect.BURNING: TurnOffAllConstantEffects(); StartConstantFireEffect();  break;
            default: break;

        }

        mainSpriteRenderer.material = Resources.Load<Material>("Materials/Standard");


        ShowProperSprite();
        // Sprite size depends only on the subtype and comes from CARDS; x and y get the same scale
        // and z stays 1.
        float scale = cards.GetCardMainSpriteSize(thisCardData.cardSubType);

        mainspriteTransform.localScale = new Vector3(scale, scale, 1.0f);

        SetCardAnimationIdle();
        
        // Applies the stored z rotation in degrees, so a card turned through
        // IMAGE_ROTATED_90_DEGREES keeps its angle after a refresh.
        mainspriteTransform.localEulerAngles = new Vector3(0.0f, 0.0f, thisCardData.cardRotationInDegrees);

        // Default texts for every type. The CHARACTER branch overwrites the health text with the
        // "health/max" form, and a hidden spider overwrites it with "0".
        healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString();
        bonusText.GetComponent<TextMesh>().text =  thisCardData.bonus.ToString();


        // Everything optional is switched off here so that each card type below only has to enable
        // its own elements. MAX_HEALTH_INCREASE, and any type without a case, ends with none of
        // them visible.
        secondSpriteRenderer.enabled = false;
        healthText.SetActive(false);
        bonusText.SetActive(false);
        heartSpriteRenderer.enabled = false;
        mainCharacterWeaponText.SetActive(false);
        mainCharacterWeaponSpriteRenderer.enabled = false;
        frameSpriteRenderer.enabled = false;

        switch (thisCardData.cardType)
        {
            // The character shows health as "health/max", so 7 of 10 gives "7/10". It gets the
            // main frame sprite and shows its weapon only when the attack value is above zero.
            case CARDS.CardType.CHARACTER:
                healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString()+"/"+thisCardData.maxHealth;
                healthText.SetActive(true);
                heartSpriteRenderer.enabled = true;
                if (thisCardData.mainWeaponAttackValue > 0) {
                    ShowNewWeapon();
                }
                frameSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/Frame_main");
                frameSpriteRenderer.enabled = true;
                break;
            case CARDS.CardType.ENEMY:
                healthText.SetActive(true);
                heartSpriteRenderer.enabled = true;

                // Spiders draw with the Spider material and show a web in the second renderer. A
                // hidden spider shows "0" health at once and schedules SPIDER_HIDE for half a
                // second later.
                if (thisCardData.cardSubType == CARDS.CardSubType.SPIDER) {
                    mainSpriteRenderer.material = Resources.Load<Material>("Materials/Spider");

                    secondSpriteRenderer.enabled = true;
                    secondSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/Enemy_spider_web");

                    if (thisCardData.spiderIsHidden) {
                        ExecuteAnimationInstruction(new CardAnimationInstruction(AnimationType.SPIDER_HIDE, 0.5f));
                        healthText.GetComponent<TextMesh>().text = "0";
                    }
                }

                // The Cthulhu eye sits in the second renderer and is offset according to the
                // character card's position.
                if (thisCardData.cardSubType == CARDS.CardSubType.CTHULHU) {
                    DrawOrUpdateCthulhuEye();
                }
                break;
            case CARDS.CardType.TRAP:
                healthText.SetActive(true);

                // Only subtypes listed in CARDS.BombsList get the countdown sprite; other traps
                // keep the sprite that ShowProperSprite set.
                if (cards.BombsList.Contains(thisCardData.cardSubType)) {
                    ShowNewBombSprite();
                }
                break;
            // Health, weapon and coin cards show only their bonus number.
            case CARDS.CardType.HEALTH:
                bonusText.SetActive(true);
                break;
            case CARDS.CardType.WEAPON:
                bonusText.SetActive(true);
                break;
            case CARDS.CardType.COIN:
                bonusText.SetActive(true);
                break;
            case CARDS.CardType.MAX_HEALTH_INCREASE:               
                break;
            // Among rare bonuses only ORE and RUBY show a bonus number.
            case CARDS.CardType.RARE_BONUS:
                if (thisCardData.cardSubType == CARDS.CardSubType.ORE || thisCardData.cardSubType == CARDS.CardSubType.RUBY) {
                    bonusText.SetActive(true);
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// Shows the bomb countdown as one dot per unit of bombTimer for values 1 to 6, so a bombTimer
    /// of 3 gives "...". Any other value, such as 0, 7 or a negative number, leaves the text empty
    /// while the object stays active. Subtypes outside BombsList hide the object.
    /// </summary>
    private void ShowOrHideBombText() {
        if (cards.BombsList.Contains(thisCardData.cardSubType))
        {
            bombTimerTextObject.SetActive(true);
            bombTimerTextMesh.text = string.Empty;
            if (thisCardData.bombTimer == 6) { bombTimerTextMesh.text = "......"; }
            if (thisCardData.bombTimer == 5) { bombTimerTextMesh.text = "....."; }
            if (thisCardData.bombTimer == 4) { bombTimerTextMesh.text = "...."; }
            if (thisCardData.bombTimer == 3) { bombTimerTextMesh.text = "..."; }
            if (thisCardData.bombTimer == 2) { bombTimerTextMesh.text = ".."; }
            if (thisCardData.bombTimer == 1) { bombTimerTextMesh.text = "."; }
        }
        else
        {
            bombTimerTextObject.SetActive(false);
        }

    }


    /// <summary>
    /// The card name is hidden for the character card and when gameAndCharacterData.data3 casts to
    /// 0. Otherwise the name is looked up by the subtype's enum name in the translation table and
    /// shown in the current language. In both branches the object is switched off first, and it is
    /// switched back on only after the text is set.
    /// </summary>
    private void ShowOrHideNameText() {

        int languageID = menuManager.gameAndCharacterData.languageID;

        if ((int)menuManager.gameAndCharacterData.data3 == 0 || thisCardData.cardType == CARDS.CardType.CHARACTER)
        {
            nameTextObject.SetActive(false);
        }
        else
        {
            nameTextObject.SetActive(false);
            string stringName = thisCardData.cardSubType.ToString();
            // The row is found from the enum member's name, so renaming a CardSubType member needs
            // a matching name in the translation data.
            int rowNumber = menuManager.translationData.GetIDBasedOnThisName(stringName);
            
            // Language IDs 18 to 22 get a line spacing of 0.9; every other language uses 0.47.
            if (languageID == 19 || languageID == 20 || languageID == 18 ||
                languageID == 21 || languageID == 22)
            {
                NameTextMesh.lineSpacing = 0.9f;
            }
            else
            {
                NameTextMesh.lineSpacing = 0.47f;
            }
            // The table is indexed [row, languageID], so languageID must be a valid column of
            // translationsArray.
            NameTextMesh.text = menuManager.translationData.translationsArray[rowNumber, languageID];
            nameTextObject.SetActive(true);
        }
    }

    /// <summary>
    /// Picks the main sprite for the current subtype, after updating the cactus eyes for every
    /// subtype. Some subtypes draw through their own methods: the character uses its saved skin,
    /// folding spikes use their on or off state, ore uses its stage, the goblin uses its robbery
    /// count, and a portal also recreates its particle object. Every other subtype loads
    /// "Textures/Cards/" plus its enum name, so each needs a Resources sprite with exactly that
    /// name.
    /// </summary>
    public void ShowProperSprite() {
        ShowOrHideCactusEyes();
        if (thisCardData.cardType == CARDS.CardType.CHARACTER)
        {
            print("showing character sprite");
            print("levelControl.gameAndCharacterData.characterSelected = "+levelControl.gameAndCharacterData.characterSelected);
            // The character sprite comes from the saved skin of levelControl's selected character,
            // not from the subtype name.
            mainSpriteRenderer.sprite = menuManager.GetSkinSpriteFromCharacterIDAndSavedSkinIndex(levelControl.gameAndCharacterData.characterSelected);
        }
        else if (thisCardData.cardSubType == CARDS.CardSubType.FOLDING_SPIKES)
        {
            print("showing spikes");
            ShowCorrectTrapSpikes();
        }
        else if (thisCardData.cardSubType == CARDS.CardSubType.ORE)
        {
            DrawOreBasedOnStage();
        }
        else if (thisCardData.cardSubType == CARDS.CardSubType.GOBLIN) {
            DrawGoblinBasedOnRobberies();
        }
        else if (thisCardData.cardSubType == CARDS.CardSubType.PORTAL) {
            // The portal prefab is created with its own rotation under objectForAnimations and
            // then moved to local z -0.1, so it follows the card. The previous portal is destroyed
            // first so that only one exists.
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
            GameObject portalPrefab = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Portal");
            Quaternion rotation = portalPrefab.GetComponent<Transform>().rotation;
            Vector3 position = new Vector3(0f, 0f, 0f);
            Transform parentTransform = objectForAnimations.GetComponent<Transform>();
            Destroy(portalGameObject);
            portalGameObject = Instantiate(portalPrefab, position, rotation, parentTransform);
            portalGameObject.GetComponent<Transform>().localPosition = new Vector3(0f,0f, -0.1f);
            
        }
        else
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
            Destroy(portalGameObject);
        }
    }



    /// <summary>
    /// Enables the eye sprite on every call, but moves it only when a character card exists. The
    /// offset is the vector from GetNormalVector3FromCard1ToCard2 scaled by 0.05, plus z -0.06, so
    /// a vector of (1, 0, 0) puts the eye at local (0.05, 0, -0.06).
    /// </summary>
    private void DrawOrUpdateCthulhuEye() {
        secondSpriteRenderer.enabled = true;
        secondSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/CTHULHU_EYE");
        if (levelControl.logicData.characterCardData != null) {
            Vector3 normalCharacterPos = logicHelperMethods.GetNormalVector3FromCard1ToCard2(thisCardData, levelControl.logicData.characterCardData);
            secondSpriteRenderer.gameObject.GetComponent<Transform>().localPosition = normalCharacterPos * 0.05f + new Vector3(0f, 0f, -0.06f);
        }
    }

    /// <summary>
    /// Unlike CreateOrRefreshVisuals, this resets the rotation to 0, loads the plain subtype sprite
    /// with no special cases, and changes nothing else.
    /// </summary>
    public void ChangeMainSprite() {
        float scale = cards.GetCardMainSpriteSize(thisCardData.cardSubType);
        mainspriteTransform.localScale = new Vector3(scale, scale, 1.0f);
        mainspriteTransform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);

    }

   

    //----------animations------------//






    public void StopAllCoroutinesOfThisCard() {
        // Stops every coroutine started by this component, which cancels all of this card's
        // pending delayed instructions, moves and rotations; effects that were already
        // instantiated keep playing.
        StopAllCoroutines();
    }



    /// <summary>
    /// Delegate shapes used by the two delayed-call coroutines: one for methods with no argument,
    /// and one for methods that take the text object to animate.
    /// </summary>
    private delegate void NoParametersDelegate();
    private delegate void CardCataParameterDelegate(GameObject gameObject);

    public void AnimateCardAppearingWithDelay(float timeToWait) {
        StartCoroutine(WaitAndExecuteNoParametersMethod(timeToWait, ShowAppearAnimation));
    }

    /// <summary>
    /// "Appear" and "AppearAtStart" are separate triggers on the animations object; the delayed
    /// variant is AnimateCardAppearingWithDelay.
    /// </summary>
    public void ShowAppearAnimation() {
        objectForAnimationsAnimator.SetTrigger("Appear");
    }

    public void ShowAppearAnimationAtStart()
    {
        objectForAnimationsAnimator.SetTrigger("AppearAtStart");
    }

    /// <summary>
    /// Shared helper behind most instructions: it waits delay seconds and then calls the method.
    /// The call always comes after the yield, so even a delay of 0 never runs inside the
    /// StartCoroutine call itself. If the card is destroyed, or StopAllCoroutines runs during the
    /// wait, the method is never called.
    /// </summary>
    private IEnumerator WaitAndExecuteNoParametersMethod(float delay, NoParametersDelegate noParametersMethod)
    {
        yield return new WaitForSeconds(delay);
        noParametersMethod();
    }
    private IEnumerator WaitAndExecuteGameObjectParameterMethod(float delay, GameObject gameObject, CardCataParameterDelegate gameObjectParameterMethod)
    {
        yield return new WaitForSeconds(delay);
        gameObjectParameterMethod(gameObject);
    }

    /// <summary>
    /// Slides the root at a constant speed in world units per second until it is within 0.01 of the
    /// target, then snaps exactly onto it. With speed 4.3 and a 0.016 second frame each step is
    /// about 0.069, so a distance of 1.0 takes 15 frames.
    /// </summary>
    IEnumerator MoveTransform(Vector3 endPos, float speed)
    {
        while ((rootObjectTransform.position - endPos).magnitude > 0.01f)
        {
            rootObjectTransform.position = Vector3.MoveTowards(rootObjectTransform.position, endPos, speed * Time.deltaTime);
            yield return null;
        }
        rootObjectTransform.position = endPos;
    }

    /// <summary>
    /// The sprite first jumps 90 degrees past its stored angle and then turns back frame by frame,
    /// so it ends on cardRotationInDegrees. At 4.8 degrees per frame the loop runs 19 frames, which
    /// sum to 91.2 degrees.
    /// </summary>
    IEnumerator RotateMainSprite90DegreesCW(float speed)
    {
        mainspriteTransform.localEulerAngles = new Vector3(0.0f, 0.0f, thisCardData.cardRotationInDegrees + 90);
        Vector3 endRotation = new Vector3(0f, 0f, thisCardData.cardRotationInDegrees);
        if (endRotation.z < 0f) {
            endRotation = new Vector3(0f, 0f, 360f) + endRotation;
        }
        float totalRotation = 0;
        while (totalRotation < 90)
        { 
            // The step is not rounded, so even a very short frame turns the sprite a little. At
            // deltaTime 0.016 this gives -4.8 degrees per frame.
            float rotationThisUpdate = -300f * Time.deltaTime;
            totalRotation += -1 * rotationThisUpdate;
            mainspriteTransform.Rotate(new Vector3(0f, 0f, rotationThisUpdate));
            
            yield return null;
        }
        // The final value is set directly, because the summed steps can overshoot 90.
        mainspriteTransform.localEulerAngles = new Vector3(0.0f, 0.0f, thisCardData.cardRotationInDegrees);
    }



    /// <summary>
    /// Central dispatcher for game logic. Most cases start WaitAndExecuteNoParametersMethod so the
    /// effect happens after the instruction's delay. Cases that need a direction, row, target or
    /// travel time start their own coroutine instead. OPEN_CHEST acts at once and ignores the
    /// delay.
    /// </summary>
    public void ExecuteAnimationInstruction(CardAnimationInstruction animationInstruction) {
        switch (animationInstruction.animationType)
        {
            case AnimationType.MARK_FRAME_DEFAULT: break;
            case AnimationType.MARK_FRAME_CHARACTER: break;
            case AnimationType.MARK_FRAME_QUED: break;
            case AnimationType.MARK_FRAME_ENERGIZED_ON: break;
            case AnimationType.MARK_FRAME_ENERGIZED_OFF: break;
            // Only the two chest subtypes change sprite, and they change straight away.
            case AnimationType.OPEN_CHEST: {
                if (thisCardData.cardSubType == CARDS.CardSubType.CHEST_GOOD) {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/CHEST_GOOD_OPENED");
                }
                if (thisCardData.cardSubType == CARDS.CardSubType.CHEST_BAD)
                {
                    mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/CHEST_BAD_OPENED");
                }
                break;
            }
            case AnimationType.SPIDER_HIDE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, HideCard)); break;
            case AnimationType.SPIDER_SHOW: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCard)); break;

            // HIDE_HEALTH sets "0" at once and plays the animation after the delay. SHOW_HEALTH
            // sets the current health at once, always as a bare number, even for the character.
            case AnimationType.HIDE_HEALTH: healthText.GetComponent<TextMesh>().text = "0"; StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation)); break;
            case AnimationType.SHOW_HEALTH: healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString(); StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation)); break;
            case AnimationType.REFRESH_VISUALS: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, CreateOrRefreshVisuals));  break;
            case AnimationType.PORTAL_BLACK_TEXTURE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPortalBlackTexture)); break;
            case AnimationType.SHOW_PORTAL_MESSAGE: StartCoroutine(ShowPortalMessage(animationInstruction.delay, animationInstruction.textCode)); break;

            // Increase and decrease follow the same path. One coroutine rewrites the text from
            // thisCardData and another fires the text's Change trigger, both after the same delay.
            // MAX_HEALTH_INCREASE also uses the health text path.
            case AnimationType.HEALTH_TEXT_INCREASE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeHealthText));                
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;
            case AnimationType.HEALTH_TEXT_DECREASE:                
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeHealthText));                
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;
            case AnimationType.BONUS_TEXT_INCREASE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeBonusText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, bonusText, ShowTextChangeAnimation));
                break;
            case AnimationType.BONUS_TEXT_DECREASE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeBonusText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, bonusText, ShowTextChangeAnimation));
                break;
            case AnimationType.MAX_HEALTH_INCREASE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeHealthText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, healthText, ShowTextChangeAnimation));
                break;
            case AnimationType.ATTACK_TEXT_INCREASE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeAttackText));                
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, mainCharacterWeaponText, ShowTextChangeAnimation));
                break;
            case AnimationType.ATTACK_TEXT_DECREASE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeAttackText));
                StartCoroutine(WaitAndExecuteGameObjectParameterMethod(animationInstruction.delay, mainCharacterWeaponText, ShowTextChangeAnimation));
                break;

                
            case AnimationType.BOMB_SHOW_NEW_SPRITE:
                StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowNewBombSprite));                
                break;

            case AnimationType.MOVE_CTHULHU_EYE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawOrUpdateCthulhuEye)); break;
            case AnimationType.CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ChangeMainSpriteByMakingItSmallAndLage)); break;
            case AnimationType.HEALING_EFFECT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowHealingEffect)); break;
            // The hurricane sweeps the row given in the instruction, not necessarily this card's
            // row.
            case AnimationType.HURRICANE_EFFECT: StartCoroutine(ShowHurricaneEffect(animationInstruction.delay,animationInstruction.particleTravelTime, animationInstruction.row)); break;
            case AnimationType.SUCKING_BLOOD: StartCoroutine(SuckBlood(animationInstruction.delay, animationInstruction.direction)); break;
            case AnimationType.STEALING_GOLD: StartCoroutine(StealGold(animationInstruction.delay, animationInstruction.direction)); break;

            // Both coroutines wait the same delay. TurnOffAllConstantEffects clears each handle as
            // it destroys the object, so a start method that runs after it, whose only check is a
            // null handle, creates a new object even within the same frame.
            case AnimationType.SWITCH_TO_POISON_CONSTANT_EFFECT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));  StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantPoisonEffect));  break;
            case AnimationType.SWITCH_TO_HEALING_CONSTANT_EFFECT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));  StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantHealingEffect));  break;
            case AnimationType.SWITCH_TO_BURNING_CONSTANT_EFFECT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects));  StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, StartConstantFireEffect)); break;
            case AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, TurnOffAllConstantEffects)); break;


            case AnimationType.POISON_HIT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonHit)); break;
            case AnimationType.FIRE_HIT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireHit)); break;

            case AnimationType.IMAGE_ROTATED_90_DEGREES: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, Rotate90DegreesCW)); break;

            case AnimationType.CHARACTER_RECIEVED_NEW_WEAPON: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowNewWeapon)); break;
            case AnimationType.CHARACTER_USED_WEAPON_AND_IT_REMAINED: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCharacterWeaponReactAnimation)); break;
            case AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCharacterWeaponReactAndDeathAnimation)); break;

            case AnimationType.SWORD_SLASH_LEFT_TO_RIGHT_1: StartCoroutine(ShowSliceAnimationAtAngleAfterDelay(animationInstruction.delay, 0));  break;
            case AnimationType.MACE_COMMON: StartCoroutine(ShowMaceAnimationAfterDelay(animationInstruction.delay, 0)); break;
            case AnimationType.MACE_TO_RUBIES: StartCoroutine(ShowMaceAnimationAfterDelay(animationInstruction.delay,1)); break;
            // Plays two slashes: one around 180 degrees and, 0.3 seconds later, one around 0
            // degrees.
            case AnimationType.SWORD_ATTACK_FROM_ABOVE: StartCoroutine(ShowSliceAnimationAtAngleAfterDelay(animationInstruction.delay, 180));StartCoroutine(ShowSliceAnimationAtAngleAfterDelay(animationInstruction.delay +0.3f, 0)); break;



            // Rotating traps always pass ROTATING_CANNON_1, which ShowShootingEffect maps to the
            // same trap fire prefab as the other cannon subtypes.
            case AnimationType.ROTATING_TRAP_DIRECTIONAL_FIRE: StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.ROTATING_CANNON_1)); break;


            case AnimationType.FIRE_WAND_SHOOTING_EFFECT: StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_FIRE));break;
            case AnimationType.ICE_WAND_SHOOTING_EFFECT: StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_ICE));break;
            case AnimationType.POISON_WAND_SHOOTING_EFFECT: StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.WAND_POISONED)); break;
            case AnimationType.HEALING_SHOOTING_EFFECT: StartCoroutine(ShowShootingEffect(animationInstruction.delay, animationInstruction.direction, CARDS.CardSubType.MAGE_HEALING_OTHERS)); break;

            case AnimationType.GOT_HIT: StartCoroutine(GotHitFromDirection(animationInstruction.delay, animationInstruction.direction)); break;

            case AnimationType.FIRE_WAND_EXPLOSION_ON_HIT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireExplosion)); break;
            case AnimationType.ICE_WAND_EXPLOSION_ON_HIT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowIceExplosion)); break;
            case AnimationType.POISON_WAND_EXPLOSION_ON_HIT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonExplosion)); break;

            case AnimationType.FIRE_IMPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowFireImplosion)); break;
            case AnimationType.ICE_IMPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowIceImplosion)); break;
            case AnimationType.POISON_IMPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonImplosion)); break;
            case AnimationType.PHOENIX_EFFECT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPhoenixEffect)); break;
            case AnimationType.SHOW_PROPER_SPRITE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowProperSprite)); break;
            case AnimationType.BOMB_EXPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowBombExplosion)); break;
            case AnimationType.GOOD_BOMB_EXPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowGoodBombExplosion)); break;
            case AnimationType.POISON_BOMB_EXPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowPoisonBombExplosion)); break;
            case AnimationType.DYNAMITE_EXPLOSION: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowDynamiteExplosion)); break;
            case AnimationType.SHOW_CORRECT_TRAP_SPIKES: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowCorrectTrapSpikes)); break;


            // MOVED calls Move directly, because Move itself schedules the delayed move.
            case AnimationType.MOVED: Move(animationInstruction.delay, animationInstruction.direction); break;
            case AnimationType.RECIEVED_DAMAGE_AND_LIVED: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowTakeDamage)); break;
            case AnimationType.RECIEVED_DAMAGE_AND_DIED: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowDeath)); break;
            case AnimationType.CHANGED: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowRebirth)); break;


            case AnimationType.DRAW_ORE_BASED_ON_STAGE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawOreBasedOnStage)); break;
            case AnimationType.REDRAW_GOBLIN_SPRITE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, DrawGoblinBasedOnRobberies)); break;
            case AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowOrHideCactusEyes)); break;
            case AnimationType.ORE_EFFECT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowOreExplosion)); break;

            case AnimationType.SHOW_TUTORIAL_ARROW_UP: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowTutorialDirectionUp)); break;
            case AnimationType.SHOW_TUTORIAL_ARROW_RIGHT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowTutorialDirectionRight)); break;
            case AnimationType.SHOW_TUTORIAL_ARROW_DOWN: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowTutorialDirectionDown)); break;
            case AnimationType.SHOW_TUTORIAL_ARROW_LEFT: StartCoroutine(WaitAndExecuteNoParametersMethod(animationInstruction.delay, ShowTutorialDirectionLeft)); break;


            case AnimationType.CACTUS_SPIKE: StartCoroutine(ShowCactusSpike(animationInstruction.delay, animationInstruction.direction)); break;

            // All four power types share one coroutine. The animation type selects the prefab, and
            // this card's own game object is the target the effect flies to.
            case AnimationType.HEALTH_POWER: StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, gameObject, animationInstruction.particleTravelTime)); break;
            case AnimationType.DAMAGE_POWER: StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, gameObject, animationInstruction.particleTravelTime)); break;
            case AnimationType.WEAPON_BUFF_POWER: StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, gameObject, animationInstruction.particleTravelTime)); break;
            case AnimationType.BONUS_BUFF_POWER: StartCoroutine(CreateTargetedPowerEffect(animationInstruction.delay, animationInstruction.animationType, animationInstruction.powerGameObject, gameObject, animationInstruction.particleTravelTime)); break;

            case AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET: StartCoroutine(CreateArrowTrailEffect(animationInstruction.delay, animationInstruction.cardData1, gameObject, animationInstruction.particleTravelTime)); break; 
            // The hit waits for the delay plus the travel time, so it appears when an arrow trail
            // started with the same values reaches this card.
            case AnimationType.ARROW_HIT: StartCoroutine(ShowArrowHit(animationInstruction.delay+ animationInstruction.particleTravelTime, animationInstruction.cardData1)); break;

        }

    }


    /// <summary>
    /// Instantiates the black portal overlay at the prefab's own position and rotation, not
    /// attached to this card.
    /// </summary>
    void ShowPortalBlackTexture() {
        GameObject portalBlackTexturePrefab = (GameObject)Resources.Load("Prefabs/Portal/PortalBlackTexturePrefab");       
        Instantiate(portalBlackTexturePrefab);
    }


    /// <summary>
    /// Sets textCode on the text child referenced by the loaded prefab before instantiating, so the
    /// new copy starts with that code. The message is created unparented and only after the delay.
    /// </summary>
    IEnumerator ShowPortalMessage(float delay, int textCode) {
        yield return new WaitForSeconds(delay);

        int languageID = menuManager.gameAndCharacterData.languageID;
        GameObject portalTextObject = (GameObject)Resources.Load("Prefabs/Portal/PortalRoomMessage");
        GameObject textObject = portalTextObject.GetComponent<ReferenceToTextChild>().textObject;
        textObject.GetComponent<TextController111>().textCode = textCode;
        Instantiate(portalTextObject);

    }

    /// <summary>
    /// Places the arrow at this card's grid position, moved by -0.5 on z, then attaches it to
    /// mainSpriteContainer. Assigning Transform.parent keeps the world position, so the arrow stays
    /// where it was placed and afterwards follows the container. The other three direction methods
    /// differ only in the prefab path.
    /// </summary>
    void ShowTutorialDirectionUp() {
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);

        GameObject tutorialArrowPrefab = (GameObject)Resources.Load("Prefabs/TutorialArrows/UpTutorialArrow");
        GameObject arrowGameobject = Instantiate(tutorialArrowPrefab, position, tutorialArrowPrefab.GetComponent<Transform>().rotation);
        arrowGameobject.GetComponent<Transform>().parent = mainSpriteContainer.GetComponent<Transform>();
    }
    void ShowTutorialDirectionRight()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);

        GameObject tutorialArrowPrefab = (GameObject)Resources.Load("Prefabs/TutorialArrows/RightTutorialArrow");
        GameObject arrowGameobject = Instantiate(tutorialArrowPrefab, position, tutorialArrowPrefab.GetComponent<Transform>().rotation);
        arrowGameobject.GetComponent<Transform>().parent = mainSpriteContainer.GetComponent<Transform>();
    }

    void ShowTutorialDirectionDown()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);

        GameObject tutorialArrowPrefab = (GameObject)Resources.Load("Prefabs/TutorialArrows/DownTutorialArrow");
        GameObject arrowGameobject = Instantiate(tutorialArrowPrefab, position, tutorialArrowPrefab.GetComponent<Transform>().rotation);
        arrowGameobject.GetComponent<Transform>().parent = mainSpriteContainer.GetComponent<Transform>();
    }
    void ShowTutorialDirectionLeft()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);

        GameObject tutorialArrowPrefab = (GameObject)Resources.Load("Prefabs/TutorialArrows/LeftTutorialArrow");
        GameObject arrowGameobject = Instantiate(tutorialArrowPrefab, position, tutorialArrowPrefab.GetComponent<Transform>().rotation);
        arrowGameobject.GetComponent<Transform>().parent = mainSpriteContainer.GetComponent<Transform>();
    }

    /// <summary>
    /// Refreshes the name text, plays the SmallAndLarge animation on the container and hides the
    /// second sprite. This method does not set a new main sprite itself.
    /// </summary>
    void ChangeMainSpriteByMakingItSmallAndLage() {
        ShowOrHideNameText();
        mainSpriteContainer.GetComponent<Animator>().SetTrigger("SmallAndLarge");
        secondSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Maps oreStage 5 down to 1 onto ORE_5 down to ORE_1. Stage 0 reuses ORE_1, and any other
    /// value, such as 6 or -1, falls back to ORE_5. A non-ore card only gets a logged message and
    /// still receives an ore sprite.
    /// </summary>
    private void DrawOreBasedOnStage() {
        if (thisCardData.cardSubType != CARDS.CardSubType.ORE) {
            print("ERROR! this should be ore");
        }

        switch (thisCardData.oreStage) {
            case 5: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_5"); break;
            case 4: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_4"); break;
            case 3: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_3"); break;
            case 2: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_2"); break;
            case 1: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_1"); break;
            case 0: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_1"); break;
            default: mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/ORE_5"); break;
        }

    }

    /// <summary>
    /// A goblin with health 0 or less keeps its current sprite. Otherwise the sprite follows
    /// goblinNumberOfSuccessfulRoberies: 0 gives GOBLIN_1, 1 to 3 give GOBLIN_2 to GOBLIN_4, and 4
    /// or more give GOBLIN_5. A negative count keeps the subtype sprite loaded first, and for a
    /// non-goblin subtype the last check puts back that subtype's own sprite.
    /// </summary>
    private void DrawGoblinBasedOnRobberies() {
        if (thisCardData.health <=0) { return; }
        if (thisCardData.cardSubType != CARDS.CardSubType.GOBLIN)
        {
            print("ERROR! this should be goblin");
        }
        mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/"+thisCardData.cardSubType);
        if (thisCardData.goblinNumberOfSuccessfulRoberies == 0) {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_1");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies == 1)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_2");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies == 2)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_3");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies == 3)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_4");
        }
        else if (thisCardData.goblinNumberOfSuccessfulRoberies >= 4)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/cards/GOBLIN_5");
        }
        if (thisCardData.cardSubType != CARDS.CardSubType.GOBLIN)
        {
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/" + thisCardData.cardSubType);
        }
    }

    /// <summary>
    /// The eyes overlay is scaled like the main sprite and shown only for CHARACTER_CACTUS at low
    /// health. The limit is (int)(maxHealth / 2f) + 1, so a maxHealth of 9 gives 4 + 1 = 5, which
    /// shows the eyes at 5 health and hides them at 6. maxHealth is read from the character card in
    /// levelControl, so that card must be set when a cactus card is drawn.
    /// </summary>
    void ShowOrHideCactusEyes() {
        float scale = cards.GetCardMainSpriteSize(thisCardData.cardSubType);
        cactusEyesGameObject.GetComponent<Transform>().localScale = new Vector3(scale, scale, 1.0f);
        if (thisCardData.cardSubType == CARDS.CardSubType.CHARACTER_CACTUS) {
            if (thisCardData.health <= (int)(levelControl.logicData.characterCardData.maxHealth / 2f) + 1)
            {
                cactusEyesGameObject.SetActive(true);
            }
            else
            {
                cactusEyesGameObject.SetActive(false);
            }
        }
        else {
            cactusEyesGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After the delay, creates the blood effect at this card's grid position with a z rotation set
    /// by direction: UP or any other value gives 0, LEFT 90, DOWN 180 and RIGHT 270 degrees. The
    /// effect is not parented, so it stays in place if the card moves.
    /// </summary>
    IEnumerator SuckBlood(float delay, LevelControl.Direction direction) {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        GameObject magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Healing/SuckingBlood");
        Vector3 rotation =new Vector3(0, 0, 0);
        if (direction == LevelControl.Direction.RIGHT) { rotation = new Vector3(0, 0, 270); }
        else if (direction == LevelControl.Direction.DOWN) { rotation = new Vector3(0, 0, 180); }
        else if (direction == LevelControl.Direction.LEFT) { rotation = new Vector3(0, 0, 90); }
        Instantiate(magicAnimationObject, position, Quaternion.Euler(rotation));
    }

    /// <summary>
    /// Uses the same position and direction mapping as SuckBlood, with the goblin stealing prefab.
    /// </summary>
    IEnumerator StealGold(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        GameObject magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/GoblinStealing");
        Vector3 rotation = new Vector3(0, 0, 0);
        if (direction == LevelControl.Direction.RIGHT) { rotation = new Vector3(0, 0, 270); }
        else if (direction == LevelControl.Direction.DOWN) { rotation = new Vector3(0, 0, 180); }
        else if (direction == LevelControl.Direction.LEFT) { rotation = new Vector3(0, 0, 90); }
        Instantiate(magicAnimationObject, position, Quaternion.Euler(rotation));
    }

    /// <summary>
    /// Creates the healing particles only if none exist. The object is made at the origin, attached
    /// to objectForAnimations, then reset to local scale 1 and local z -0.5, so it follows the
    /// card. The poison and fire methods below follow the same pattern with their own prefabs and
    /// handle fields.
    /// </summary>
    void StartConstantHealingEffect() {
        if (healingConstantparticleGameObject == null) {
            GameObject healingConstantPrefab = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Healing/HealingConstant");
            Vector3 position = new Vector3(0f, 0f, 0f);
            healingConstantparticleGameObject = Instantiate(healingConstantPrefab, position, Quaternion.identity);
            healingConstantparticleGameObject.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
            healingConstantparticleGameObject.GetComponent<Transform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            healingConstantparticleGameObject.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, -0.5f);
        }
    }
    void StartConstantPoisonEffect()
    {
        if (poisonConstantparticleGameObject == null)
        {
            GameObject poisonConstantPrefab = (GameObject)Resources.Load("Prefabs/EffectPrefabs/PoisonConstant");
            Vector3 position = new Vector3(0f, 0f, 0f);
            poisonConstantparticleGameObject = Instantiate(poisonConstantPrefab, position, Quaternion.identity);
            poisonConstantparticleGameObject.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
            poisonConstantparticleGameObject.GetComponent<Transform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            poisonConstantparticleGameObject.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, -0.5f);
        }
    }
    void StartConstantFireEffect()
    {
        if (fireConstantparticleGameObject == null)
        {
            int row = thisCardData.row;
            int column = thisCardData.column;
            GameObject fireConstantPrefab = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireConstant");
            Vector3 position = new Vector3(0f, 0f, 0f);
            fireConstantparticleGameObject = Instantiate(fireConstantPrefab, position, Quaternion.identity);
            fireConstantparticleGameObject.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
            fireConstantparticleGameObject.GetComponent<Transform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            fireConstantparticleGameObject.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, -0.5f);
        }
    }

    /// <summary>
    /// Destroys each running constant effect and hides effectSquareSprite. Each handle is set to
    /// null right away because Destroy takes effect only at the end of the frame; otherwise a start
    /// call in the same frame would still see the old object and skip creating a new one.
    /// </summary>
    void TurnOffAllConstantEffects() {
        effectSquareSprite.enabled = false;
        if (poisonConstantparticleGameObject != null) { Destroy(poisonConstantparticleGameObject); poisonConstantparticleGameObject = null; }
        if (healingConstantparticleGameObject != null) { Destroy(healingConstantparticleGameObject); healingConstantparticleGameObject = null; }
        if (fireConstantparticleGameObject != null) { Destroy(fireConstantparticleGameObject); fireConstantparticleGameObject = null; }
    }

    /// <summary>
    /// Places the explosion at the card's grid position in world space, not attached to the card,
    /// and shakes the camera through the "Explosion" trigger. The good, poison and dynamite
    /// variants below differ only in prefab.
    /// </summary>
    void ShowBombExplosion() {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject explosionAnimation = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Bombs/BombExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(explosionAnimation, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();
    }
    void ShowGoodBombExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject explosionAnimation = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Bombs/GoodBombExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(explosionAnimation, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();
    }
    void ShowPoisonBombExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject explosionAnimation = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Bombs/PoisonBombExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(explosionAnimation, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();
    }
    void ShowDynamiteExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject explosionAnimation = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Bombs/DynamiteExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(explosionAnimation, position, Quaternion.identity);
        ShowCameraShakeFormExplosion();
    }


    void ShowCameraShakeFormExplosion() {
        cameraAnimator.SetTrigger("Explosion");
    }
    void ShowCameraShake2()
    {
        cameraAnimator.SetTrigger("Explosion2");
    }



    /// <summary>
    /// Redraws the countdown dots, then loads "Textures/Cards/" plus the subtype, an underscore and
    /// the timer clamped to 1 to 6, so a bombTimer of 9 uses suffix _6 and a bombTimer of 0 uses
    /// _1. A subtype outside BombsList logs a message and keeps its sprite, after
    /// ShowOrHideBombText has hidden its timer text.
    /// </summary>
    void ShowNewBombSprite() {
        ShowOrHideBombText();
        int localTimer = thisCardData.bombTimer;
        if (localTimer > 6) { localTimer = 6;}
        if (localTimer <= 1) { localTimer = 1;}
        if (!cards.BombsList.Contains(thisCardData.cardSubType)) {
            print("ERROR: should only be called for bombs");
            return;
        }
        string spriteName = "Textures/Cards/"+thisCardData.cardSubType.ToString()+"_"+ localTimer;

        mainSpriteRenderer.sprite = Resources.Load<Sprite>(spriteName);
    }

    /// <summary>
    /// SPIDER_HIDE and SPIDER_SHOW end here, and they only fire triggers on the main sprite
    /// animator.
    /// </summary>
    void HideCard() {
        mainSpriteAnimator.SetTrigger("Hide");
    }
    void ShowCard()
    {
        mainSpriteAnimator.SetTrigger("Show");
    }

   

    /// <summary>
    /// Resets the main sprite animator to idle and clears CardIsHidden, so a refreshed card starts
    /// visible; a hidden spider is hidden again by the SPIDER_HIDE that CreateOrRefreshVisuals
    /// schedules.
    /// </summary>
    void SetCardAnimationIdle() {
        mainSpriteAnimator.SetTrigger("SetIdle");
        mainSpriteAnimator.SetBool("CardIsHidden", false);
    }





    /// <summary>
    /// Plays the death animation after the delay and destroys the whole card object 0.3 seconds
    /// later, so a delay of 1 fires Die at 1.0 seconds and removes the card at 1.3. Destroying the
    /// object also ends any of its coroutines that are still waiting.
    /// </summary>
    public void AnimateCardDying(float delay)
    {
        StartCoroutine(WaitAndExecuteNoParametersMethod(delay, ShowDeath));
        StartCoroutine(WaitAndExecuteNoParametersMethod(delay+0.3f, DeleteCardIfNotYetDeleated));
    }

    void DeleteCardIfNotYetDeleated()
    {
        Destroy(gameObject);
    }
    //------------------------------------

    void ShowTextIncreaseAnimation(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Increase");
    }

    void ShowTextDecreaseAnimation(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Decrease");
    }

    void HideText(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Hide");
    }


    void ShowText(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Show");
    }

    /// <summary>
    /// The only text animation the dispatcher uses; both increase and decrease instructions end
    /// here.
    /// </summary>
    void ShowTextChangeAnimation(GameObject textGameObject)
    {
        textGameObject.GetComponent<Animator>().SetTrigger("Change");
    }

    /// <summary>
    /// Reads bonus when the delayed call runs, not when the instruction was queued.
    /// </summary>
    void ChangeBonusText()
    {
        bonusText.GetComponent<TextMesh>().text = thisCardData.bonus.ToString();
    }

    /// <summary>
    /// The character shows "health/max" and every other card shows the bare health number, matching
    /// CreateOrRefreshVisuals.
    /// </summary>
    void ChangeHealthText()
    {
        if (thisCardData.cardType == CARDS.CardType.CHARACTER)
        {
            healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString() + "/" + thisCardData.maxHealth.ToString();
        }
        else
        {
            healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString();
        }
    }

    /// <summary>
    /// Rewrites the attack number and shows it only when it is above zero, so a weapon that drops
    /// to 0 hides its number.
    /// </summary>
    void ChangeAttackText()
    {
        mainCharacterWeaponText.GetComponent<TextMesh>().text = thisCardData.mainWeaponAttackValue.ToString();
        if (thisCardData.mainWeaponAttackValue > 0)
        {
            mainCharacterWeaponText.SetActive(true);
        }
        else
        {
            mainCharacterWeaponText.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the weapon overlay with its attack value and the sprite named by
    /// weaponSubTypeInPosession. It also turns on the menu weapon cell, using the weapon of the
    /// character card in levelControl rather than this card's.
    /// </summary>
    void ShowNewWeapon() {
        weaponSpriteAnimator.SetTrigger("Appear");
        mainCharacterWeaponText.SetActive(true);
        mainCharacterWeaponText.GetComponent<TextMesh>().text = thisCardData.mainWeaponAttackValue.ToString();
        mainCharacterWeaponSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/"+thisCardData.weaponSubTypeInPosession);
        mainCharacterWeaponSpriteRenderer.enabled = true;

        menuManager.weaponCellGroup.SetActive(true);
        menuManager.weaponCellSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/Cards/" + levelControl.logicData.characterCardData.weaponSubTypeInPosession);
    }
    void ShowCharacterWeaponReactAnimation() {
        weaponSpriteAnimator.SetTrigger("ChangeToNonzero");
    }
    /// <summary>
    /// A broken weapon plays ChangeToZero and hides the menu weapon cell; the overlay renderer
    /// itself stays enabled here.
    /// </summary>
    void ShowCharacterWeaponReactAndDeathAnimation() {
        weaponSpriteAnimator.SetTrigger("ChangeToZero");
        menuManager.weaponCellGroup.SetActive(false);
    }

    /// <summary>
    /// Inactive spikes show a 0 and the OFF sprite; active spikes show the health value and the
    /// normal sprite. Both cases fire the text's Change trigger.
    /// </summary>
    void ShowCorrectTrapSpikes() {
        if (!thisCardData.trapSpikesAreActive)
        {
            healthText.GetComponent<TextMesh>().text = "0";
            healthText.GetComponent<Animator>().SetTrigger("Change");
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES_OFF");
        }
        else
        {
            healthText.GetComponent<TextMesh>().text = thisCardData.health.ToString();
            healthText.GetComponent<Animator>().SetTrigger("Change");
            mainSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Cards/FOLDING_SPIKES");
        }
    }




    //----------------------------------------------------

    void ShowOreExplosion() {
        // Placed at the card's grid position in world space, with no camera shake.
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject oreObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/OreExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(oreObject, position, Quaternion.identity);
    }

    /// <summary>
    /// Wand hit explosions are placed in world space at the card's grid cell; the ice and poison
    /// versions further down match this one apart from the prefab.
    /// </summary>
    void ShowFireExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject fireObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column)+ new Vector3(0f, 0f, -0.5f);
        Instantiate(fireObject, position, Quaternion.identity);
    }
    /// <summary>
    /// Implosions are turned -90 degrees about x after creation, while explosions keep the identity
    /// rotation.
    /// </summary>
    void ShowFireImplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject fireObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireImplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
         GameObject createdFire = Instantiate(fireObject, position, Quaternion.identity);
        createdFire.GetComponent<Transform>().localEulerAngles = new Vector3(-90, 0, 0);
    }
    void ShowPoisonImplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject poisonObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Poison/PoisonImplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        GameObject createdPoison = Instantiate(poisonObject, position, Quaternion.identity);
        createdPoison.GetComponent<Transform>().localEulerAngles = new Vector3(-90, 0, 0);
    }
    void ShowIceImplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject iceObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Ice/IceImplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        GameObject createdIce = Instantiate(iceObject, position, Quaternion.identity);
        createdIce.GetComponent<Transform>().localEulerAngles = new Vector3(-90f, 0f, 0f);
    }


    /// <summary>
    /// The healing burst is attached to objectForAnimations at local z -0.1, so it moves with the
    /// card.
    /// </summary>
    void ShowHealingEffect()
    {
        GameObject healingObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Healing/Healing");
        Vector3 position = new Vector3(0f, 0f, 0f);
        GameObject newHealing = Instantiate(healingObject, position, Quaternion.identity);
        newHealing.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
        newHealing.GetComponent<Transform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        newHealing.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, -0.1f);
    }

   /// <summary>
   /// Both end points are computed before the delay: the start at column -1 and the target at
   /// column 4 of the given row. After the delay a target marker is created, and the hurricane
   /// prefab is given the travel time and target before it is instantiated, so the new copy carries
   /// those values.
   /// </summary>
   IEnumerator ShowHurricaneEffect(float delay, float particleTravelTime,int row) {
        Vector3 hurricaneStartingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, -1);
        Vector3 targetPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, 4);


        yield return new WaitForSeconds(delay);

        GameObject hurricaneEffectPrefab = Resources.Load<GameObject>("Prefabs/EffectPrefabs/HurricaneEffect");
        GameObject hurricaneTargetPrefab = Resources.Load<GameObject>("Prefabs/EffectPrefabs/HurricaneTarget");

        GameObject hurricaneTarget = Instantiate(hurricaneTargetPrefab, targetPos, Quaternion.identity);


        hurricaneEffectPrefab.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        hurricaneEffectPrefab.GetComponent<MoveGamobjectToTarget>().target = hurricaneTarget;
        Instantiate(hurricaneEffectPrefab, hurricaneStartingPos, Quaternion.identity);

    }

    /// <summary>
    /// Poison and fire hits are attached to the card at local (0, -0.1, -0.2), so they follow it.
    /// </summary>
    void ShowPoisonHit()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject poisonHit = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Poison");
        Vector3 position = new Vector3(0f,0f,0f);
        GameObject newPoisonHit = Instantiate(poisonHit, position, Quaternion.identity);
        newPoisonHit.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
        newPoisonHit.GetComponent<Transform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        newPoisonHit.GetComponent<Transform>().localPosition = new Vector3(0f, -0.1f, -0.2f);
    }
    void ShowFireHit()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject fireHit = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireEffect");
        Vector3 position = new Vector3(0f, 0f, 0f);
        GameObject newFireHit = Instantiate(fireHit, position, Quaternion.identity);
        newFireHit.GetComponent<Transform>().parent = objectForAnimations.GetComponent<Transform>();
        newFireHit.GetComponent<Transform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        newFireHit.GetComponent<Transform>().localPosition = new Vector3(0f, -0.1f, -0.2f);
    }

    /// <summary>
    /// The prefab is chosen by the subtype passed in. The fire, ice and poison wands each have
    /// their own prefab, the four rotating cannon subtypes share the trap fire prefab, and
    /// MAGE_HEALING_OTHERS uses the healing one. Any other subtype logs a message and keeps the
    /// fire wand prefab. Direction maps to z rotation as in SuckBlood.
    /// </summary>
    IEnumerator ShowShootingEffect(float delay, LevelControl.Direction direction, CARDS.CardSubType cardSubType)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Vector3 rotation = new Vector3(0,0,0);
        GameObject magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireFromWand");
        if (cardSubType == CARDS.CardSubType.WAND_FIRE) {
            magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireFromWand");
        }
        else if (cardSubType == CARDS.CardSubType.WAND_ICE) {
            magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Ice/IceFromWand");
        }
        else if (cardSubType == CARDS.CardSubType.WAND_POISONED)
        {
            magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Poison/PoisonFromWand");
        }
        else if (cardSubType == CARDS.CardSubType.ROTATING_CANNON_1 ||
            cardSubType == CARDS.CardSubType.ROTATING_CANNON_2_1 || cardSubType == CARDS.CardSubType.ROTATING_CANNON_2_2 ||
            cardSubType == CARDS.CardSubType.ROTATING_CANNON_3)
        {
            magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/FireFromTrap");
        }
        else if (cardSubType == CARDS.CardSubType.MAGE_HEALING_OTHERS)
        {
            magicAnimationObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Healing/HealingShooting");
        }
        else { print("ERROR: wrong type"); }

        if (direction == LevelControl.Direction.RIGHT) { rotation = new Vector3(0, 0, 270); }
        else if (direction == LevelControl.Direction.DOWN) { rotation = new Vector3(0, 0, 180); }
        else if (direction == LevelControl.Direction.LEFT) { rotation = new Vector3(0, 0, 90); }
        Instantiate(magicAnimationObject, position, Quaternion.Euler(rotation));
    }
    /// <summary>
    /// Uses its own mapping, RIGHT 0, UP 90, LEFT 180 and DOWN 270, which differs by 90 degrees
    /// from the shooting methods; any other direction keeps 0.
    /// </summary>
    IEnumerator ShowCactusSpike(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Vector3 rotation = new Vector3(0, 0, 0);
        if (direction == LevelControl.Direction.RIGHT) { rotation = new Vector3(0, 0, 0); }
        else if (direction == LevelControl.Direction.DOWN) { rotation = new Vector3(0, 0, 270); }
        else if (direction == LevelControl.Direction.LEFT) { rotation = new Vector3(0, 0, 180); }
        else if (direction == LevelControl.Direction.UP) { rotation = new Vector3(0, 0, 90); }
        GameObject spikeObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/CactusSpike/CactusSpike");
        Instantiate(spikeObject, position, Quaternion.Euler(rotation));
    }

    /// <summary>
    /// Each trigger is named for the side opposite the given direction, so RIGHT fires
    /// GotHitFromLeft and UP fires GotHitFromDown.
    /// </summary>
    IEnumerator GotHitFromDirection(float delay, LevelControl.Direction direction)
    {
        yield return new WaitForSeconds(delay);

        switch(direction){
            case LevelControl.Direction.RIGHT: objectForAnimationsAnimator.SetTrigger("GotHitFromLeft"); break;
            case LevelControl.Direction.LEFT: objectForAnimationsAnimator.SetTrigger("GotHitFromRight"); break;
            case LevelControl.Direction.UP: objectForAnimationsAnimator.SetTrigger("GotHitFromDown"); break;
            case LevelControl.Direction.DOWN: objectForAnimationsAnimator.SetTrigger("GotHitFromUp"); break;
            default: break;

        }
    }


    /// <summary>
    /// The start position is read from powerGameObject before the wait, so the effect starts where
    /// the power object was when the instruction ran. Each of the four types replaces the default
    /// prefab loaded first. The chosen prefab gets the travel time and target before instantiation,
    /// so its copy flies to this card.
    /// </summary>
    IEnumerator CreateTargetedPowerEffect(float delay, AnimationType animationType, GameObject powerGameObject, GameObject targetGameObject, float particleTravelTime) {

        Vector3 startingPos = powerGameObject.GetComponent<Transform>().position;

        yield return new WaitForSeconds(delay);

        GameObject powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/HealingPower");
        switch (animationType)
        {
            case AnimationType.HEALTH_POWER: powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/Healing/HealingPower"); break;
            case AnimationType.DAMAGE_POWER: powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/DamageAll/DamagePower"); break;
            case AnimationType.WEAPON_BUFF_POWER: powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/CharacterWeaponBuff/WeaponBuff"); break;
            case AnimationType.BONUS_BUFF_POWER: powerEffectObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Powers/BonusBuff/BonusBuff"); break;
        }

        


        powerEffectObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        powerEffectObject.GetComponent<MoveGamobjectToTarget>().target = targetGameObject;
        Instantiate(powerEffectObject, startingPos, Quaternion.identity);
    }

    /// <summary>
    /// Starts at the character card's grid position at z -0.5, shifted 0.2 to the left, and sends
    /// the trail to targetGameObject over particleTravelTime seconds.
    /// </summary>
    IEnumerator CreateArrowTrailEffect(float delay, CardData characterCardData, GameObject targetGameObject, float particleTravelTime)
    {

        Vector3 startingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(characterCardData.row, characterCardData.column) + new Vector3(0f, 0f, -0.5f);
        startingPos = startingPos - new Vector3(0.2f, 0f, 0f);



        yield return new WaitForSeconds(delay);

        GameObject arrowTrailObject = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Arrow/ArrowTrailEffect");

        arrowTrailObject.GetComponent<MoveGamobjectToTarget>().timeToMove = particleTravelTime;
        arrowTrailObject.GetComponent<MoveGamobjectToTarget>().target = targetGameObject;
        Instantiate(arrowTrailObject, startingPos, Quaternion.identity);
    }

    /// <summary>
    /// Rebuilds the same start point as the trail, without the z offset, and turns the hit effect
    /// to face along the flight. The angle is atan2 of the direction minus 90 degrees, so a target
    /// straight above the start gives 0 and a target straight to its right gives -90.
    /// </summary>
    IEnumerator ShowArrowHit(float delay, CardData characterCardData) {
        yield return new WaitForSeconds(delay);

        Vector3 startingPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(characterCardData.row, characterCardData.column);
        Vector3 endPos = cardDimentions.GetCardPositionDependingOnRowAndColumn(thisCardData.row, thisCardData.column) + new Vector3(0f, 0f, -0.5f);
        startingPos -= new Vector3(0.2f, 0f, 0f);

        Vector3 direction = (endPos - startingPos).normalized;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
        GameObject arrowHitSplashEffect = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Arrow/ArrowHit");
        Instantiate(arrowHitSplashEffect, endPos, Quaternion.Euler(new Vector3(0f, 0f, angle)));

    }


    void ShowIceExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject iceObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Ice/IceExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(iceObject, position, Quaternion.identity);
    }
    void ShowPoisonExplosion()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject poisonObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Poison/PoisonExplosion");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(poisonObject, position, Quaternion.identity);
    }

    void ShowPhoenixEffect()
    {
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject phoenixObject = (GameObject)Resources.Load("Prefabs/EffectPrefabs/Fire/PhoenixFire");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(phoenixObject, position, Quaternion.identity);
    }


    IEnumerator ShowSliceAnimationAtAngleAfterDelay(float delay, int angle) {
        yield return new WaitForSeconds(delay);
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject sliceAnimationSheet = (GameObject)Resources.Load("Prefabs/SlashSheetAnimationPrefab");
        GameObject sliceSparks = (GameObject)Resources.Load("Prefabs/EffectPrefabs/SwordSparks");
        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        // Random.Range with ints excludes the upper bound, so an angle of 0 gives a slash between
        // -40 and 39 degrees; the sparks are turned a further -90 degrees.
        int zRotation = UnityEngine.Random.Range(angle-40,angle+40);
        Instantiate(sliceAnimationSheet, position, Quaternion.Euler(new Vector3(0,0, zRotation)));
        Instantiate(sliceSparks, position, Quaternion.Euler(new Vector3(0, 0, zRotation-90)));
    }

    /// <summary>
    /// Shakes the camera with "Explosion2", then places white particles for a value of 0 and red
    /// particles for any other value.
    /// </summary>
    IEnumerator ShowMaceAnimationAfterDelay(float delay, int zeroForWhiteOneForRed) {
        yield return new WaitForSeconds(delay);
        ShowCameraShake2();
        int row = thisCardData.row;
        int column = thisCardData.column;
        GameObject maceEffect = null;
        if (zeroForWhiteOneForRed == 0)
        {
            maceEffect = (GameObject)Resources.Load("Prefabs/EffectPrefabs/MaceWhiteParticles");
        }
        else {
            maceEffect = (GameObject)Resources.Load("Prefabs/EffectPrefabs/MaceRedParticles"); 
        }

        Vector3 position = cardDimentions.GetCardPositionDependingOnRowAndColumn(row, column) + new Vector3(0f, 0f, -0.5f);
        Instantiate(maceEffect, position, Quaternion.identity);
    }



    //-----movements---------


    public void Move(float moveDelay, LevelControl.Direction direction) {
        // Schedules the move in the given direction after moveDelay; any direction other than
        // these four leaves the card in place.
        switch (direction) {
            case LevelControl.Direction.RIGHT: StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveRight)); break;
            case LevelControl.Direction.LEFT: StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveLeft)); break;
            case LevelControl.Direction.UP: StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveUp)); break;
            case LevelControl.Direction.DOWN: StartCoroutine(WaitAndExecuteNoParametersMethod(moveDelay, MoveDown)); break;
            default: break;
        }
    }

    /// <summary>
    /// Starts the quarter-turn animation; the stored cardRotationInDegrees is left unchanged.
    /// </summary>
    void Rotate90DegreesCW() {
        StartCoroutine(RotateMainSprite90DegreesCW(500f));
    }

    /// <summary>
    /// Each move fires its animator trigger and slides the root by one grid step, starting from
    /// wherever it is when the delayed call runs. Up and down use GetMoveYDistance, left and right
    /// use GetMoveXDistance, and all move at 4.3 units per second.
    /// </summary>
    void MoveUp()
    {
        float moveYDistance = cardDimentions.GetMoveYDistance();
        objectForAnimationsAnimator.SetTrigger("MoveUp");
        Vector3 endPos = rootObjectTransform.position + new Vector3(0, moveYDistance, 0);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }
    void MoveRight()
    {
        float localMoveXDistance = cardDimentions.GetMoveXDistance();

        objectForAnimationsAnimator.SetTrigger("MoveRight");
        Vector3 endPos = rootObjectTransform.position + new Vector3(localMoveXDistance, 0, 0);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }
    void MoveLeft()
    {
        float localMoveXDistance = cardDimentions.GetMoveXDistance();

        objectForAnimationsAnimator.SetTrigger("MoveLeft");
        Vector3 endPos = rootObjectTransform.position + new Vector3(-1 * localMoveXDistance, 0, 0);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }
    void MoveDown()
    {
        float moveYDistance = cardDimentions.GetMoveYDistance();

        objectForAnimationsAnimator.SetTrigger("MoveDown");
        Vector3 endPos = rootObjectTransform.position + new Vector3(0, -1 * moveYDistance, 0);
        StartCoroutine(MoveTransform(endPos, 4.3f));
    }



    //-----defend deaths and rebirts------

    void ShowDeath()
    {
        // Besides firing Die, removes this object from Graphics1.cardsGameObjectList right away,
        // so the list no longer holds it even before AnimateCardDying destroys it.
        objectForAnimationsAnimator.SetTrigger("Die");
        Graphics1.cardsGameObjectList.Remove(gameObject);
    }

    void ShowTakeDamage()
    {
        objectForAnimationsAnimator.SetTrigger("TakeDamage");
    }

    void ShowRebirth()
    {
        objectForAnimationsAnimator.SetTrigger("Reborn");
    }

    //--------mouse reaction-------




    public void AnimateReactionWhenMouseOver()
    {
        objectForAnimationsAnimator.SetTrigger("MouseOver");
    }

    /// <summary>
    /// A pointed card shows the Frame_qued texture, ChangeFrameToQued below uses Frame_clicked, and
    /// ChangeFrameToUsual hides the frame entirely.
    /// </summary>
    public void ChangeFrameToPointed() {
        frameSpriteRenderer.enabled = true;
        frameSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/Frame_qued");
    }

    public void ChangeFrameToUsual() {
        frameSpriteRenderer.enabled = false;
    }

    public void ChangeFrameToQued()
    {
        frameSpriteRenderer.enabled = true;
        frameSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/Objects/Frame_clicked");
    }

    /// <summary>
    /// Leaves the character's main frame untouched. Any other card gets the Frame_clicked frame
    /// when its data is the one stored in LevelControl.cardDataInQueToInteract, and no frame
    /// otherwise.
    /// </summary>
    public void RefreshFrameColor() {
        if (thisCardData.cardType != CARDS.CardType.CHARACTER)
        {
            if (LevelControl.cardDataInQueToInteract != thisCardData)
            { ChangeFrameToUsual(); }
            else
            {
                ChangeFrameToQued();
            }
        }
    }

    /// <summary>
    /// Fires Turn180 on the animations object after the delay.
    /// </summary>
    public void ShowTurnAnimationWithDelay(float delay) {
        StartCoroutine(WaitAndExecuteNoParametersMethod(delay,TurnCard));
    }

    void TurnCard() {
        objectForAnimationsAnimator.SetTrigger("Turn180");
    }
}
