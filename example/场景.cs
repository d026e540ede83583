/*
 * Builds the game scene in code and returns its 游戏管理器. PlayerLoop.NewScene runs first, then one
 * object gets the three scripts, which are linked to each other. Every Sprite field of 游戏管理器 and
 * every field declared on 音频管理器 is filled by reflection. After that, the objects, arrays and
 * positions the scripts read are assigned. No Start runs here; the first frame that 程序.运行 steps
 * calls Start on each of the three scripts.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 搭建场景：Unity 载入场景时做的事，在这里用代码完成，
/// 三个脚本放在同一个物体上，每个公开字段都像在 Inspector 中那样接好
/// </summary>
public static class 场景
{
    public static 游戏管理器 搭建()
    {
        // NewScene must come before the AddComponent calls: AddComponent registers each
        // MonoBehaviour with PlayerLoop, so clearing afterwards would drop the new scripts.
        PlayerLoop.NewScene();
        GameObject 管理器 = new GameObject("管理器");
        游戏管理器 游戏 = 管理器.AddComponent<游戏管理器>();
        关卡管理器 关卡 = 管理器.AddComponent<关卡管理器>();
        音频管理器 音频 = 管理器.AddComponent<音频管理器>();
        游戏.关卡管理器 = 关卡;
        游戏.音效播放器 = 音频;
        关卡.游戏管理器 = 游戏;

        // 每张图片素材都是一张空白的占位图，各不相同（脚本靠引用区分动作帧和绳子状态）
        foreach (FieldInfo 字段 in typeof(游戏管理器).GetFields().Where(字段 => 字段.FieldType == typeof(Sprite)))
        {
            // GetFields() with no flags returns public fields only, and the Where keeps fields
            // whose type is exactly Sprite.
            字段.SetValue(游戏, new Sprite());
        }
        // 播放器和音效都以字段命名
        foreach (FieldInfo 字段 in typeof(音频管理器).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // DeclaredOnly keeps out the public fields inherited from the base classes, such as
            // the bool enabled, which could not take an AudioSource or AudioClip. Each AudioSource
            // gets its own GameObject named after the field, so AudioSource.Play prints that name.
            字段.SetValue(音频, 字段.FieldType == typeof(AudioSource) ? new GameObject(字段.Name).AddComponent<AudioSource>() : new AudioClip { name = 字段.Name });
        }

        //角色
        游戏.角色 = 带图片("角色");
        // 人物水平1 was filled by the Sprite loop above, so this must come after it.
        游戏.角色.GetComponent<SpriteRenderer>().sprite = 游戏.人物水平1;
        游戏.手坐标 = 子物体("手坐标", 游戏.角色);
        游戏.绳子 = 子物体("绳子", 游戏.角色).gameObject;
        游戏.绳子.AddComponent<SpriteRenderer>().sprite = 游戏.紧绳图片;
        游戏.绳子长度 = 2;
        游戏.绳子按钮 = new GameObject("绳子按钮").AddComponent<Image>();
        游戏.绳子按钮.sprite = 游戏.短绳按钮;

        //镜头和UI
        游戏.游戏镜头 = new GameObject("游戏镜头").AddComponent<Camera>();
        游戏.游戏镜头.transform.position = new Vector3(14f, 24f, -10f);
        游戏.游戏镜头2 = new GameObject("游戏镜头2").AddComponent<Camera>();
        游戏.游戏镜头2.transform.position = new Vector3(16f, -11.2f, -10f);
        // Only 游戏镜头 starts enabled; 程序.画面 names the active camera by testing 游戏镜头.enabled alone.
        游戏.游戏镜头2.enabled = false;
        游戏.镜头移动 = true;
        游戏.主菜单 = 界面("主菜单", 0f);
        // 程序.画面 treats 下一关按钮 as in view only when its y is exactly 0, so -800 starts it out of
        // view.
        游戏.游戏UI = 界面("游戏UI", -3240f);
        游戏.下一关按钮 = 界面("下一关按钮", -800f);

        //车体：车体数组[0] 是车头，车体坐标数组的第 i 节是车体数组[i+1]
        游戏.车体数组 = new[] { "车头", "车体", "车体", "车体" }.Select(带图片).ToArray();
        游戏.车头 = 游戏.车体数组[0];
        游戏.车头坐标 = 子物体("车头坐标", 游戏.车头);
        游戏.车体坐标数组 = new Vector2[3];
        游戏.车体方向数组 = new[] { "右", "右", "右", "右" };

        //7行，每行11格
        游戏.第1行数组 = new GameObject[11];
        游戏.第2行数组 = new GameObject[11];
        游戏.第3行数组 = new GameObject[11];
        游戏.第4行数组 = new GameObject[11];
        游戏.第5行数组 = new GameObject[11];
        游戏.第6行数组 = new GameObject[11];
        游戏.第7行数组 = new GameObject[11];

        //主菜单的两列背景火车，序列走完后从头再来
        游戏.一号车体数组 = Enumerable.Range(0, 4).Select(i => 带图片("一号列车")).ToArray();
        游戏.一号车体方向数组 = new[] { "右", "右", "右", "右" };
        // Gives 20 + 6 + 20 = 46 one-character strings; 二号车方向序列 below gives 12 + 6 + 16 = 34.
        游戏.一号车方向序列 = (new string('右', 20) + new string('上', 6) + new string('右', 20)).Select(方向 => 方向.ToString()).ToArray();
        游戏.二号车体数组 = Enumerable.Range(0, 4).Select(i => 带图片("二号列车")).ToArray();
        游戏.二号车体方向数组 = new[] { "左", "左", "左", "左" };
        游戏.二号车方向序列 = (new string('左', 12) + new string('下', 6) + new string('左', 16)).Select(方向 => 方向.ToString()).ToArray();

        //关卡
        关卡.最终坐标数组 = new Vector2[4];
        关卡.障碍物们 = Enumerable.Range(0, 6).Select(i => new GameObject("障碍物")).ToArray();
        关卡.最终铁轨 = Enumerable.Range(0, 6).Select(i => 带图片("最终铁轨")).ToArray();
        关卡.机关 = new GameObject("机关");
        // The point (20, 20) lies outside the 11 by 7 board that 程序.画面 prints, so no cell shows
        // '*' until it changes.
        关卡.机关坐标数组 = new Vector2(20, 20);
        return 游戏;
    }

    static GameObject 带图片(string 名字)
    {
        GameObject 物体 = new GameObject(名字);
        物体.AddComponent<SpriteRenderer>();
        return 物体;
    }

    /// <summary>
    /// Setting parent makes the child's position its parent's position plus localPosition, so 手坐标
    /// and 车头坐标 move with their objects.
    /// </summary>
    static Transform 子物体(string 名字, GameObject 父物体)
    {
        Transform 子 = new GameObject(名字).transform;
        子.parent = 父物体.transform;
        return 子;
    }

    static RectTransform 界面(string 名字, float Y)
    {
        RectTransform 界面 = new GameObject(名字).AddComponent<RectTransform>();
        界面.anchoredPosition3D = new Vector3(0f, Y, 0f);
        return 界面;
    }
}
