/*
 * Adds a new-high-score marker to the game score display and keeps it just right of the score
 * text. Awake records the marker's horizontal gap from the text's preferred width, then hides it.
 * Each OnEnable, if GameManager reports a new high score, the marker is moved to keep that gap
 * from the current width. It is then shown at once, or after a countdown that Update runs down,
 * with a sound when it appears. OnDisable hides it again.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class OuttaGasScoreboard : GameScoreboard
{
    public GameObject HighScoreDisplay;
    private RectTransform _nhsRectTransform;
    [Tooltip("How long to wait before showing the new high score text")]
    public float NewHighScoreDisplayDelay;
    private float _nhsDisplayDelay;
    public PooledAudioResource NewHighScoreSFX;
    public Vector2 NewHighScoreMinPos;
    private Vector2 _nhsTextOffset;

    protected override void Awake()
    {
        base.Awake();
        _nhsRectTransform = HighScoreDisplay.GetComponent<RectTransform>();
        _setNHSOffset();
        if (HighScoreDisplay.activeInHierarchy)
        {
            HighScoreDisplay.SetActive(false);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Runs after base.OnEnable, so the new score text is set before _setNHSPos measures its
        // width.
        if (GameManager.Instance.NewHighScore)
        { _initNHSObject(); }
    }

    void _initNHSObject()
    {
        _setNHSPos();
        if (NewHighScoreDisplayDelay > 0)
        { _nhsDisplayDelay = NewHighScoreDisplayDelay; }
        else
        {
            HighScoreDisplay.SetActive(true);
        }
    }

    void _setNHSOffset()
    {
        // Example: marker at x 120 beside text 80 wide gives an offset of 40.
        _nhsTextOffset.x = _nhsRectTransform.anchoredPosition.x - text.UnityText.preferredWidth;
    }

    void _setNHSPos()
    {
        Vector2 newPos = _nhsRectTransform.anchoredPosition;
        // With that offset of 40, a later text width of 150 places the marker at 190, unless
        // NewHighScoreMinPos.x is larger.
        newPos.x = text.UnityText.preferredWidth + _nhsTextOffset.x;
        if (newPos.x < NewHighScoreMinPos.x) { newPos.x = NewHighScoreMinPos.x; }
        _nhsRectTransform.anchoredPosition = newPos;
    }

    protected override void Update()
    {
        base.Update();

        // The countdown is nonzero only when _initNHSObject set a positive delay, so the
        // immediate-show path never reaches _showNHS and plays no sound.
        if (_nhsDisplayDelay > 0)
        {
            _nhsDisplayDelay -= Time.deltaTime;
            if (_nhsDisplayDelay <= 0) { _showNHS(); }
        }
    }

    void _showNHS()
    {
        HighScoreDisplay.SetActive(true);
        AudioManager.Instance.PlayOneShot(NewHighScoreSFX, 1f, 1f, 0f);
    }

    void OnDisable()
    {
        HighScoreDisplay.SetActive(false);
    }
}
