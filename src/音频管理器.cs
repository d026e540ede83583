using UnityEngine;
using UnityEngine.UI;

public class 音频管理器 : MonoBehaviour
{
    public AudioSource 背景音乐播放器;
    public AudioSource 音效播放器;
    public AudioSource 主菜单音效播放器;
    public AudioSource 列车1音效播放器;
    public AudioSource 列车2音效播放器;

    public AudioClip 移动音效;
    public AudioClip 按钮音效;
    public AudioClip 火车音效;
    public AudioClip 绳子音效;
    public AudioClip 机关音效;

    /// <summary>
    /// Setting the clip and calling Play restarts this shared source, cutting off any effect still
    /// playing on it, so overlapping sounds need the menu or train sources instead.
    /// </summary>
    public void 播放音效(AudioClip 音效)
    {
        音效播放器.clip = 音效;
        音效播放器.Play();
    }

    public void 主菜单播放音效(AudioClip 音效)
    {
        主菜单音效播放器.clip = 音效;
        主菜单音效播放器.Play();
    }
    /// <summary>
    /// Each train has its own source, so sounds from both trains can play at once without
    /// interrupting each other.
    /// </summary>
    public void 列车1播放音效(AudioClip 音效)
    {
        列车1音效播放器.clip = 音效;
        列车1音效播放器.Play();
    }
    public void 列车2播放音效(AudioClip 音效)
    {
        列车2音效播放器.clip = 音效;
        列车2音效播放器.Play();
    }
}
