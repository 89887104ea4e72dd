/*
 * Plays game sound effects through three AudioSources on named child objects: hero gunshots,
 * miscellaneous sounds, and damage or death sounds. Each Play method sets a source's clip and then
 * plays it, so a new sound on a shared source replaces the one playing. Start must run before any
 * Play call, because the sources stay null until then.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    //本代码意在实现游戏中的所有音效播放。
    public AudioClip PistolGun;   //音效文件
    public AudioClip AKGun;
    public AudioClip ShotGun;
    public AudioClip SniperGun;

    public AudioClip[] ZombieDeadSounds;
    public AudioClip[] MemeberDeadSounds;
    public AudioClip ToolCreateSound;
    public AudioClip PoliceGunSound;

    AudioSource HeroSound;   //游戏对象身上挂载的音效组件
    AudioSource OtherSound;  //游戏对象身上挂载的音效组件,用于播放其他音效
    AudioSource DamageSound; //游戏对象身上挂载的音效组件，用于播放受伤和死亡的音效
    
    void Start()
    {
        // The child names must match exactly, and the sources are looked up once here and reused
        // by every later call.
        HeroSound = transform.FindChild("HeroSound").GetComponent<AudioSource>();
        OtherSound = transform.FindChild("OtherSound").GetComponent<AudioSource>();
        DamageSound = transform.FindChild("DamageSound").GetComponent<AudioSource>();
    }
    public void PlayPoliceGunSound()
    {
        OtherSound.clip = PoliceGunSound;
        OtherSound.Play();
    }
    public void PlayZDeadSound()
    {
        // Random.Range with int arguments excludes the maximum, so a three-clip array gives index
        // 0, 1 or 2.
        DamageSound.clip = ZombieDeadSounds[Random.Range(0, ZombieDeadSounds.Length)];
        DamageSound.Play();
    }
    public void PlayMDeadSound()
    {//播放人类角色的死亡音效
        DamageSound.clip = MemeberDeadSounds[Random.Range(0,MemeberDeadSounds.Length)];
        DamageSound.Play();
    }
    public void PlayToolCreateSound()
    {
        OtherSound.clip = ToolCreateSound;
        OtherSound.Play();
    }
    public enum GunSoundType
    {//手枪 霰弹 狙击 AK
        PistolSound,
        ShotGunSound,
        SniperGunSound,
        AkGunSound
    }
    /// <summary>
    /// A value outside the four cases keeps the clip HeroSound last had, and plays that clip again.
    /// </summary>
    public void PlayHeroGunSound(GunSoundType gun)
    {//播放英雄的枪声
        //通过枚举 选择不同类型的武器
        switch (gun)
        {
            case GunSoundType.PistolSound:
                HeroSound.clip = PistolGun;
                break;
            case GunSoundType.AkGunSound:
                HeroSound.clip =  AKGun;
                break;
            case GunSoundType.ShotGunSound:
                HeroSound.clip = ShotGun;
                break;
            case GunSoundType.SniperGunSound:
                HeroSound.clip = SniperGun;
            break;
        }
        HeroSound.Play();
    }

}
