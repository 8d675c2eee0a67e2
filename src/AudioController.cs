/*
 * Keeps one AudioController alive across scenes and plays all game sound through it. Awake makes
 * the first instance the static Instance and keeps it when scenes unload. Each public Sound method
 * hands its clip to Play, which sends it to the shared SoundEffect source only while
 * GameManager.key_sound is 1; PlayOneShot lets effects overlap on that one source. MusicBackground
 * must be set before Start, which plays it.
 */
using UnityEngine;

/// <summary>
/// The one audio object, kept across scenes and tagged "Audio": background music and one source for
/// the effects, which play only while sound is on.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;
    public AudioSource MusicBackground;
    public AudioSource SoundEffect;
    public AudioClip Blood, Boss123Die, Boss4Die, ButtonAllGame, EnemyDeath,
        KatanaStartGame, LazeBoss3, PlayeLazeBoss3, PlayerAxe, PlayerDam,
        PlayerDeath, PlayerEatItem, PlayerGetHit, PlayerPlayerClaw, PlayerPlayerCross,
        PlayerPlayerGay, PlayerPlayerKatana, PlayerSkillCloud2, PlayerSkillDao1, PlayerSkillDao2,
        PlayerSkillGay2;

    void Awake()
    {
        // A later instance destroys its own object and returns, so Instance keeps pointing at the
        // first one.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        MusicBackground.Play();
    }

    void Play(AudioClip clip)
    {
        // Only 1 counts as on, so 0 or any other value keeps the effect silent.
        if (GameManager.key_sound == 1)
        {
            SoundEffect.PlayOneShot(clip);
        }
    }

    public void SoundBlood() { Play(Blood); }
    public void SoundBoss123Die() { Play(Boss123Die); }
    public void SoundBoss4Die() { Play(Boss4Die); }
    public void SoundButtonAllGame() { Play(ButtonAllGame); }
    public void SoundEnemyDeath() { Play(EnemyDeath); }
    public void SoundKatanaStartGame() { Play(KatanaStartGame); }
    public void SoundLazeBoss3() { Play(LazeBoss3); }
    public void SoundPlayeLazeBoss3() { Play(PlayeLazeBoss3); }
    public void SoundPlayerAxe() { Play(PlayerAxe); }
    public void SoundPlayerDam() { Play(PlayerDam); }
    public void SoundPlayerDeath() { Play(PlayerDeath); }
    public void SoundPlayerEatItem() { Play(PlayerEatItem); }
    public void SoundPlayerGetHit() { Play(PlayerGetHit); }
    public void SoundPlayerPlayerClaw() { Play(PlayerPlayerClaw); }
    public void SoundPlayerPlayerCross() { Play(PlayerPlayerCross); }
    public void SoundPlayerPlayerGay() { Play(PlayerPlayerGay); }
    public void SoundPlayerPlayerKatana() { Play(PlayerPlayerKatana); }
    public void SoundPlayerSkillCloud2() { Play(PlayerSkillCloud2); }
    public void SoundPlayerSkillDao1() { Play(PlayerSkillDao1); }
    public void SoundPlayerSkillDao2() { Play(PlayerSkillDao2); }
    public void SoundPlayerSkillGay2() { Play(PlayerSkillGay2); }
}
