/*
 * Sets up and checks the levels of a grid puzzle that 游戏管理器 runs. 初始化关卡 resets the rope and
 * 游戏管理器's arrays, moves every obstacle, end rail and the 机关 to y = -20, and registers a fixed set
 * of border obstacles. It then places the 车头, body, goal cells and the level's own obstacles for
 * levels 1 to 5, and calls 回主菜单 for any other number. 过关检测 and 机关检测 later read the 最终坐标数组 and
 * 机关坐标数组 that this setup wrote, so a level must be initialised before either check runs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class 关卡管理器 : MonoBehaviour
{

    /// <summary>
    /// Set by 初始化关卡 and passed back to it by 重置关卡, which replays the same level.
    /// </summary>
    public int 当前关卡; 


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Goal cells. Each level writes indices 0 to 3, but 过关检测 walks the whole array, so any further
    /// entries keep the values they already held.
    /// </summary>
    public Vector2[] 最终坐标数组;

    public 游戏管理器 游戏管理器;
    /// <summary>
    /// Level 4 indexes 障碍物们 up to [5], and level 1 indexes 最终铁轨 up to [5], so both arrays need at
    /// least six elements.
    /// </summary>
    public GameObject[] 障碍物们; 
    public GameObject[] 最终铁轨;
    public GameObject 机关;
    /// <summary>
    /// Reset to (20, 20) on every initialisation, and only level 5 sets a real cell here.
    /// </summary>
    public Vector2 机关坐标数组;

    /// <summary>
    /// Plays the button sound, then rebuilds the level from scratch rather than undoing moves.
    /// </summary>
    public void 重置关卡()
    {
        游戏管理器.音效播放器.主菜单播放音效(游戏管理器.音效播放器.按钮音效);
        初始化关卡(当前关卡);
    }

    public void 初始化关卡(int 关卡数)
    {


        // The rope goes back to length 2 with the short-rope button and the taut-rope sprite,
        // whatever state the last level left it in.
        游戏管理器.绳子长度 = 2;
        游戏管理器.绳子按钮.GetComponent<Image>().sprite = 游戏管理器.短绳按钮;
        游戏管理器.绳子.GetComponent<SpriteRenderer>().sprite = 游戏管理器.紧绳图片;

        // Runs before any 填入物体 call below, so this call's grid registrations are all made after
        // the reset.
        游戏管理器.重置所有数组();

        当前关卡 = 关卡数;

        游戏管理器.可以移动 = true;
        // DOTween moves the button's anchored Y to -800 over one second.
        游戏管理器.下一关按钮.DOAnchorPos3DY(-800, 1f, false);

        for (int i = 0; i < 障碍物们.Length; i++)
        {
            // Parking each object at y = -20 keeps pieces that the chosen level does not use out
            // of the play area.
            障碍物们[i].transform.position = new Vector3(0, -20, 0);
        }

        for (int i = 0; i < 最终铁轨.Length; i++)
        {
            最终铁轨[i].transform.position = new Vector3(0, -20, 0);
        }

        机关.transform.position = new Vector3(0, -20, 0);
        机关坐标数组 = new Vector2(20, 20);

        // These border cells are registered for every level. Several cells share 障碍物们[3], and
        // levels 1 and 3 later move 障碍物们[2] and [3] and register them at more cells.
        游戏管理器.填入物体(0, 4, 障碍物们[2]);
        游戏管理器.填入物体(0, 5, 障碍物们[3]);

        游戏管理器.填入物体(1, 5, 障碍物们[3]);
        游戏管理器.填入物体(2, 5, 障碍物们[3]);

        游戏管理器.填入物体(9, 5, 障碍物们[3]);
        游戏管理器.填入物体(10, 5, 障碍物们[3]);

        游戏管理器.填入物体(10, 4, 障碍物们[3]);

        游戏管理器.填入物体(10, 0, 障碍物们[3]);


        // Level 4 flips these two rails, so they are unflipped here to stop that flip carrying
        // into other levels.
        最终铁轨[1].GetComponent<SpriteRenderer>().flipX = false;
        最终铁轨[1].GetComponent<SpriteRenderer>().flipY = false;

        最终铁轨[4].GetComponent<SpriteRenderer>().flipX = false;
        最终铁轨[4].GetComponent<SpriteRenderer>().flipY = false;

        if (关卡数 == 1)
        {


            最终坐标数组[0] = new Vector2(7, 3);
            最终坐标数组[1] = new Vector2(7, 2);
            最终坐标数组[2] = new Vector2(6, 2);
            最终坐标数组[3] = new Vector2(5, 2);

            // In level 1 the head at (3,2) and body (2,2), (1,2), (0,2) form one row to its left,
            // with 当前X/当前Y one cell further right.
            游戏管理器.当前X = 4;
            游戏管理器.当前Y = 2;
            游戏管理器.车头X = 3;
            游戏管理器.车头Y = 2;

            游戏管理器.车体坐标数组[0] = new Vector2(2, 2);
            游戏管理器.车体坐标数组[1] = new Vector2(1, 2);
            游戏管理器.车体坐标数组[2] = new Vector2(0, 2);
            游戏管理器.绳子长度 = 2;

            // Only level 1 refreshes positions before 车身移动. Every level refreshes them again at
            // the end of the method.
            游戏管理器.更新位置();
            游戏管理器.更新车辆位置();
            游戏管理器.车身移动("无", "右");
            // Levels 1 to 3 place pieces with localPosition, while levels 4 and 5 use world
            // position.
            障碍物们[2].transform.localPosition = new Vector3(3.2f, 2.4f, 0f);
            障碍物们[3].transform.localPosition = new Vector3(-1.6f, -4, 0f);


            游戏管理器.填入物体(7, 1, 障碍物们[2]);
            游戏管理器.填入物体(4, 5, 障碍物们[3]);

            最终铁轨[0].transform.localPosition = new Vector3(0f, 0f, 0f);
            最终铁轨[5].transform.localPosition = new Vector3(1.6f, -0f, 0f);
            最终铁轨[4].transform.localPosition = new Vector3(3.2f, 0f, 0f);
            最终铁轨[1].transform.localPosition = new Vector3(3.2f, -1.6f, 0f);
        }
        else if (关卡数 == 2)
        {
            最终坐标数组[0] = new Vector2(6, 1);
            最终坐标数组[1] = new Vector2(7, 1);
            最终坐标数组[2] = new Vector2(6, 2);
            最终坐标数组[3] = new Vector2(5, 2);

            游戏管理器.当前X = 4;
            游戏管理器.当前Y = 2;
            游戏管理器.车头X = 2;
            游戏管理器.车头Y = 2;

            游戏管理器.车体坐标数组[0] = new Vector2(1, 2);
            游戏管理器.车体坐标数组[1] = new Vector2(1, 1);
            游戏管理器.车体坐标数组[2] = new Vector2(1, 0);

            游戏管理器.车身移动("无", "右");
            障碍物们[0].transform.localPosition = new Vector3(0f, -0.8f, 0f);
            障碍物们[1].transform.localPosition = new Vector3(1.6f, -0.8f, 0f);
            障碍物们[2].transform.localPosition = new Vector3(3.2f, 0.8f, 0f);
            障碍物们[3].transform.localPosition = new Vector3(4.8f, 0.8f, 0f);
            游戏管理器.填入物体(5, 3, 障碍物们[0]);
            游戏管理器.填入物体(6, 3, 障碍物们[1]);
            游戏管理器.填入物体(7, 2, 障碍物们[2]);
            游戏管理器.填入物体(8, 2, 障碍物们[3]);

            最终铁轨[0].transform.localPosition = new Vector3(0f, 0f, 0f);
            最终铁轨[1].transform.localPosition = new Vector3(1.6f, 0f, 0f);
            最终铁轨[2].transform.localPosition = new Vector3(1.6f, 1.6f, 0f);
            最终铁轨[3].transform.localPosition = new Vector3(3.2f, 1.6f, 0f);
        }
        else if (关卡数 == 3)
        {
            最终坐标数组[0] = new Vector2(6, 1);
            最终坐标数组[1] = new Vector2(5, 1);
            最终坐标数组[2] = new Vector2(6, 2);
            最终坐标数组[3] = new Vector2(5, 2);

            最终铁轨[0].transform.localPosition = new Vector3(0f, 0f, 0f);
            最终铁轨[1].transform.localPosition = new Vector3(1.6f, 0f, 0f);
            最终铁轨[4].transform.localPosition = new Vector3(1.6f, 1.6f, 0f);
            最终铁轨[3].transform.localPosition = new Vector3(0f, 1.6f, 0f);

            游戏管理器.当前X = 4;
            游戏管理器.当前Y = 2;
            游戏管理器.车头X = 2;
            游戏管理器.车头Y = 2;

            游戏管理器.车体坐标数组[0] = new Vector2(1, 2);
            游戏管理器.车体坐标数组[1] = new Vector2(1, 1);
            游戏管理器.车体坐标数组[2] = new Vector2(1, 0);

            游戏管理器.车身移动("无", "右");
            障碍物们[0].transform.localPosition = new Vector3(0f, -0.8f, 0f);
            障碍物们[1].transform.localPosition = new Vector3(1.6f, -0.8f, 0f);
            障碍物们[2].transform.localPosition = new Vector3(3.2f, 0.8f, 0f);
            障碍物们[3].transform.localPosition = new Vector3(-1.6f, 2.4f, 0f);
            游戏管理器.填入物体(5, 3, 障碍物们[0]);
            游戏管理器.填入物体(6, 3, 障碍物们[1]);
            游戏管理器.填入物体(7, 2, 障碍物们[2]);
            游戏管理器.填入物体(4, 1, 障碍物们[3]);
        }
        else if (关卡数 == 4)
        {
            游戏管理器.当前X = 3;
            游戏管理器.当前Y = 4;
            游戏管理器.车头X = 1;
            游戏管理器.车头Y = 4;

            游戏管理器.车体坐标数组[0] = new Vector2(1, 3);
            游戏管理器.车体坐标数组[1] = new Vector2(0, 3);
            游戏管理器.车体坐标数组[2] = new Vector2(0, 2);


            游戏管理器.车身移动("无", "右");


            最终坐标数组[0] = new Vector2(4, 0);
            最终坐标数组[1] = new Vector2(5, 0);
            最终坐标数组[2] = new Vector2(4, 1);
            最终坐标数组[3] = new Vector2(5, 1);


            // These world positions match grid cells through x = 8 + 1.6·col and y = -7.2 -
            // 1.6·row. For example, (14.4, -7.2) gives col 4, row 0, which is 最终坐标数组[0] = (4, 0).
            最终铁轨[1].transform.position = new Vector3(14.4f, -7.2f, 0f);
            最终铁轨[0].transform.position = new Vector3(16f, -7.2f, 0f);
            最终铁轨[4].transform.position = new Vector3(14.4f, -8.8f, 0f);
            最终铁轨[3].transform.position = new Vector3(16f, -8.8f, 0f);

            最终铁轨[1].GetComponent<SpriteRenderer>().flipX = true;
            最终铁轨[1].GetComponent<SpriteRenderer>().flipY = true;

            最终铁轨[4].GetComponent<SpriteRenderer>().flipX = true;
            最终铁轨[4].GetComponent<SpriteRenderer>().flipY = true;

            障碍物们[0].transform.position = new Vector3(12.8f, -8.8f, 0f);
            障碍物们[1].transform.position = new Vector3(12.8f, -7.2f, 0f);
            障碍物们[2].transform.position = new Vector3(14.4f, -10.4f, 0f);
            障碍物们[3].transform.position = new Vector3(16f, -10.4f, 0f);
            障碍物们[4].transform.position = new Vector3(19.2f, -7.2f, 0f);
            障碍物们[5].transform.position = new Vector3(20.8f, -8.8f, 0f);

            游戏管理器.填入物体(3, 1, 障碍物们[0]);
            游戏管理器.填入物体(3, 0, 障碍物们[1]);
            游戏管理器.填入物体(4, 2, 障碍物们[2]);
            游戏管理器.填入物体(5, 2, 障碍物们[3]);
            游戏管理器.填入物体(7, 0, 障碍物们[4]);
            游戏管理器.填入物体(8, 1, 障碍物们[5]);

        }
        else if (关卡数 == 5)
        {
            游戏管理器.当前X = 4;
            游戏管理器.当前Y = 2;
            游戏管理器.车头X = 2;
            游戏管理器.车头Y = 2;

            游戏管理器.车体坐标数组[0] = new Vector2(1, 2);
            游戏管理器.车体坐标数组[1] = new Vector2(1, 1);
            游戏管理器.车体坐标数组[2] = new Vector2(1, 0);

            游戏管理器.车身移动("无", "右");

            最终坐标数组[0] = new Vector2(10, 2);
            最终坐标数组[1] = new Vector2(9, 3);
            最终坐标数组[2] = new Vector2(10, 3);
            最终坐标数组[3] = new Vector2(9, 2);

            // Under the same mapping, (24, -12) is cell (10, 3) and (22.4, -10.4) is cell (9, 2),
            // both among this level's goal cells.
            最终铁轨[1].transform.position = new Vector3(24f, -12f, 0f);
            最终铁轨[0].transform.position = new Vector3(22.400002f, -12f, 0f);
            最终铁轨[4].transform.position = new Vector3(24f, -10.4f, 0f);
            最终铁轨[3].transform.position = new Vector3(22.400002f, -10.4f, 0f);

            障碍物们[0].transform.position = new Vector3(24f, -8.8f, 0f);
            障碍物们[1].transform.position = new Vector3(22.400002f, -13.6f, 0f);

            // The cell (6, 4) maps to world (8 + 9.6, -7.2 - 6.4) = (17.6, -13.6), which matches
            // the 机关 position on the next line.
            机关坐标数组 = new Vector2(6, 4);
            机关.transform.position = new Vector3(17.6f, -13.6f, 0f);

            游戏管理器.填入物体(10, 1, 障碍物们[2]);
            游戏管理器.填入物体(9, 4, 障碍物们[3]);

        }

        else
        {
            // By this point 当前关卡 already holds the out-of-range number, and the position updates
            // below still run.
            游戏管理器.回主菜单();


        }

        // Runs after every branch, including the main-menu case.
        游戏管理器.更新位置();
        游戏管理器.更新车辆位置();
    }

    /// <summary>
    /// A coroutine that must be started with StartCoroutine. It waits delaySeconds in scaled time,
    /// then calls action once.
    /// </summary>
    public static IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    /// <summary>
    /// Passes only if every goal cell holds an object named "车头" or "车体". An empty cell or any
    /// other name fails, and an empty 最终坐标数组 passes. Every entry is checked even after a failure.
    /// </summary>
    public bool 过关检测()
    {

        bool 过 = true;
        for (int 坐标检查器 = 0; 坐标检查器 < 最终坐标数组.Length; 坐标检查器++)
        {
            if (游戏管理器.获取物体((int)最终坐标数组[坐标检查器].x, (int)最终坐标数组[坐标检查器].y) != null)
            {
                if (游戏管理器.获取物体((int)最终坐标数组[坐标检查器].x, (int)最终坐标数组[坐标检查器].y).gameObject.name == "车头" || 游戏管理器.获取物体((int)最终坐标数组[坐标检查器].x, (int)最终坐标数组[坐标检查器].y).gameObject.name == "车体")
                {
   
                }
                else
                {
                    过 = false;
                }


            }
            else
            {
                过 = false;
            }
        }

        return 过;
    }

    /// <summary>
    /// True only when 当前X/当前Y equal 机关坐标数组 exactly. After the (20, 20) reset this can only happen
    /// in level 5 at cell (6, 4), unless 当前 reaches (20, 20).
    /// </summary>
    public bool 机关检测()
    {
        bool 过 = false;

        if (游戏管理器.当前X == 机关坐标数组.x && 游戏管理器.当前Y == 机关坐标数组.y)
        {
            过 = true;
        }


        return 过;
    }

}
