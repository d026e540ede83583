/*
 * Runs a grid puzzle in which a character, tied by a rope to a train's head, walks around a board
 * and can drag the train behind it. Key presses in Update go to 移动. 移动 checks the board bounds and
 * the row arrays through 获取物体, lets 车头是否可以被拉动 shift the train with 车身移动 when the tight rope would
 * stretch, and then asks 关卡管理器 about mechanisms and level completion. Board cells live in seven
 * row arrays written by 填入物体. Grid coordinates become world positions through the same 1.6-unit
 * formula in 更新位置 and 更新车辆位置. Every frame the character's two-frame animation, hand anchor and
 * rope sprite are refreshed, while two decorative trains and the menu camera loop on delayed
 * coroutines built by 关卡管理器.DelayToInvokeDo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单独控制游戏相关的逻辑
/// </summary>
public class 游戏管理器 : MonoBehaviour
{
    [Header("角色")]
    //初始化所有游戏元素
    public GameObject 角色;//角色
    /// <summary>
    /// 当前X is the character's board column; 移动 keeps it within 0..10.
    /// </summary>
    public int 当前X;
    /// <summary>
    /// 当前Y is the board row, growing downward, since "下" adds one to it and the world y is -Y*1.6 -
    /// 7.2; 移动 keeps it within 0..5.
    /// </summary>
    public int 当前Y;//角色坐标
    public GameObject 绳子;//绳子
    /// <summary>
    /// Set to 2 for the tight rope and 3 for the loose one by 绳长切换; only the value 2 makes
    /// 车头是否可以被拉动 drag the train.
    /// </summary>
    public int 绳子长度;//绳长
    /// <summary>
    /// Countdown in seconds for 人物动作: it falls by the frame time, and each time it drops below zero
    /// it is reset to 0.5 and the sprite swaps to its partner frame.
    /// </summary>
    public float 动画延迟;//动画一次持续的时间
    /// <summary>
    /// 绳长切换 reads this button's current sprite to decide which length to switch to, so the button
    /// sprite and 绳子长度 have to stay in step.
    /// </summary>
    public Image 绳子按钮;//绳子按钮
    /// <summary>
    /// Hand anchor on the character; 绳子位置 moves it for each animation frame and the rope is laid
    /// from here to 车头坐标.
    /// </summary>
    public Transform 手坐标;//修正

    /// <summary>
    /// Set by 关卡镜头 and cleared by 回主菜单; the decorative trains play their random sounds only while
    /// it is false.
    /// </summary>
    public bool 游戏开始;//游戏是否已经开始
    /// <summary>
    /// When false, 移动 and 绳长切换 do nothing; 移动 clears it once 过关检测 passes.
    /// </summary>
    public bool 可以移动;//能否使用按键移动
    public Camera 游戏镜头;//游戏镜头
    public Camera 游戏镜头2;//游戏镜头-已开始
    /// <summary>
    /// Gates the drift loop in 镜头随机移动; if it is false when the loop runs, no tween starts and
    /// nothing is rescheduled.
    /// </summary>
    public bool 镜头移动;//镜头可以移动
    /// <summary>
    /// Handle of the last scheduled drift call, kept so that 回主菜单 can stop it before starting a
    /// fresh loop.
    /// </summary>
    Coroutine 镜头移动协程;//镜头随机移动的下一次调用
    public RectTransform 主菜单;//主菜单
    public RectTransform 游戏UI;//游戏UI
    public RectTransform 下一关按钮;//下一关按钮

    [Header("车体")]
    //游戏元素
    public GameObject 车头;
    /// <summary>
    /// Rope attachment point on the head; 车身移动 changes its local offset with the head's facing, and
    /// the rope is aimed at its world position.
    /// </summary>
    public Transform 车头坐标;
    /// <summary>
    /// Head's board cell, in the same coordinates as 当前X and 当前Y.
    /// </summary>
    public int 车头X;
    public int 车头Y;
    /// <summary>
    /// Index 0 is the head object, whose sorting order comes from 车头Y, and index i + 1 is the part
    /// standing at 车体坐标数组[i]; this makes the array one longer than the coordinate array.
    /// </summary>
    public GameObject[] 车体数组;
    /// <summary>
    /// Board cells of the parts behind the head, nearest first, stored as Vector2 and cast back to
    /// int wherever the grid is touched.
    /// </summary>
    public Vector2[] 车体坐标数组;
    /// <summary>
    /// Facing of each part as "上", "下", "左" or "右"; entry 0 is the head and is read by the
    /// mechanism step in 移动, and entry i picks the straight sprite for 车体数组[i].
    /// </summary>
    public string[] 车体方向数组;



    [Header("数组")]
    //游戏元素存放数组
    public GameObject[] 第1行数组;
    public GameObject[] 第2行数组;
    public GameObject[] 第3行数组;
    public GameObject[] 第4行数组;
    public GameObject[] 第5行数组;
    public GameObject[] 第6行数组;
    public GameObject[] 第7行数组;

    [Header("火车图片素材")]
    //火车图片素材
    public Sprite 车头朝下;
    public Sprite 车头朝上;
    public Sprite 车头水平;
    public Sprite 车身竖直;
    public Sprite 车身水平;

    [Header("人物图片素材")]
    //人物图片素材
    public Sprite 人物上1;
    public Sprite 人物上2;
    public Sprite 人物下1;
    public Sprite 人物下2;
    public Sprite 人物水平1;
    public Sprite 人物水平2;
    public Sprite 人物斜右1;
    public Sprite 人物斜右2;
    public Sprite 人物斜左1;
    public Sprite 人物斜左2;

    [Header("其他图片素材")]
    //其他图片素材
    public Sprite 长绳按钮;
    public Sprite 短绳按钮;
    public Sprite 松绳图片;
    public Sprite 紧绳图片;

    [Header("1号列车")]
    //车头
    public GameObject[] 一号车体数组;
    /// <summary>
    /// Facings of train 1's parts, with index 0 as the head.
    /// </summary>
    public string[] 一号车体方向数组;
    //运动序列
    public string[] 一号车方向序列;
    /// <summary>
    /// Index of the next step to play; 初始化一号列车 sets it back to 0 once it reaches the sequence
    /// length.
    /// </summary>
    public int 一号车当前位置序号;

    [Header("2号列车")]
    //车头
    public GameObject[] 二号车体数组;
    /// <summary>
    /// Facings of train 2's parts, with index 0 as the head; 二号车移动 also shifts elements 0 to 3 by
    /// index.
    /// </summary>
    public string[] 二号车体方向数组;
    //运动序列
    public string[] 二号车方向序列;
    public int 二号车当前位置序号;



    [Header("其他脚本")]
    public 音频管理器 音效播放器;
    /// <summary>
    /// Provides the mechanism and win checks, the level reset and the level setup, and builds the
    /// delayed-call coroutines that every loop in this class relies on.
    /// </summary>
    public 关卡管理器 关卡管理器;

    /// <summary>
    /// 初始化：
    /// 合并所有数组；
    /// 更新角色的位置；
    /// 播放游戏镜头移动动画；
    /// 一号车开始移动；
    /// 二号车开始移动
    /// </summary>
    void Start()
    {
        合并数组();
        // Tweens the character to the cell given by the 当前X and 当前Y values set in the Inspector.
        更新位置();

        // Starts the menu camera drift; this does something only if 镜头移动 is already true.
        镜头随机移动();

        // Both decorative trains start their own self-rescheduling 0.1 s loops here; nothing in
        // this class stops them afterwards.
        一号车移动();
        二号车移动();
    }

    /// <summary>
    /// 实时监控按键输入
    /// </summary>
    void Update()
    {
        //监听按键
        if (Input.GetKeyDown(KeyCode.W))
        {
            // Each key is tested separately, so several presses in the same frame are all handled,
            // in the order W, A, S, D, Space, R, Escape.
            移动("上");
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            移动("左");
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            移动("下");
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            移动("右");
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            绳长切换();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            // The reset goes through 关卡管理器 and does not check 可以移动, so it also works after a level
            // is cleared.
            关卡管理器.重置关卡();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape returns to the menu at any time, whether or not 游戏开始 is set.
            回主菜单();
        }

        //启用函数
        人物动作();
        绳子位置();
    }

    /// <summary>
    /// 合并所有列车数组
    /// </summary>
    public void 合并数组()
    {
    }

    /// <summary>
    /// 将人物更新坐标，用RO DOTween实现平滑移动
    /// </summary>
    public void 更新位置()
    {
        // Grid to world mapping: x = X*1.6 + 8 and y = -Y*1.6 - 7.2, so cell (2,3) lands at (11.2,
        // -12.0). The 0.2 s DOTween move means the transform reaches that point only after the
        // tween, while 当前X and 当前Y change at once.
        角色.transform.DOMove(new Vector3(当前X * 1.6f + 8f, 当前Y * -1.6f - 7.2f, 0f), 0.2f);
    }

    /// <summary>
    /// 将车体更新坐标，用RO DOTween实现平滑移动
    /// </summary>
    public void 更新车辆位置()
    {
        // Same grid-to-world mapping for the head, tweened over 0.2 s.
        车头.transform.DOMove(new Vector3(车头X * 1.6f + 8f, 车头Y * -1.6f - 7.2f, 0f), 0.2f);
        // Turns the rope's left axis from a point computed from the character's cell toward the
        // head's target world position; 绳子位置 overwrites this rotation every frame from the real
        // anchors.
        绳子.transform.rotation = Quaternion.FromToRotation(Vector3.left, new Vector3(车头X * 1.6f + 8f, 车头Y * -1.6f - 7.2f, 0f) - new Vector3(当前X * 1.6f - 8f, 当前Y * -1.6f + 4, 0));
        // Sorting order is row + 20, so a part lower on the board draws over one higher up; for
        // example, row 4 gets 24 and row 2 gets 22.
        车体数组[0].GetComponent<SpriteRenderer>().sortingOrder = 车头Y + 20;
        for (int i = 0; i < 车体坐标数组.Length; i++)
        {
            // 车体数组[i + 1] is paired with 车体坐标数组[i] because entry 0 of 车体数组 is the head.
            车体数组[i + 1].transform.DOMove(new Vector3(车体坐标数组[i].x * 1.6f + 8f, 车体坐标数组[i].y * -1.6f - 7.2f, 0f), 0.2f);
            车体数组[i + 1].GetComponent<SpriteRenderer>().sortingOrder = (int)车体坐标数组[i].y + 20;
        }
    }

    /// <summary>
    /// 更新当前X、当前Y的值，用于规定角色的移动限制
    /// 当移动操作触发时，调用 角色更新位置函数；
    /// 当有其他非人为可触发的移动时，调用 车体移动函数
    /// </summary>
    /// <param name="方向">移动的方向</param>
    public void 移动(string 方向)
    {
        // While movement is locked, everything below is skipped, including the mechanism and win
        // checks.
        if (可以移动)
        {
            if (方向 == "上")
            {
                // The && short-circuits, so 车头是否可以被拉动, which may itself move the train, runs only
                // after the target row is on the board and the target cell is empty; that
                // emptiness test sees the board before the train moves.
                if (当前Y > 0 && 获取物体(当前X, 当前Y - 1) == null && 车头是否可以被拉动("上"))
                {
                    // The cell changes before 更新位置 and 人物车位置相关更新 read it, so both work from the
                    // new position.
                    当前Y--;
                    更新位置();
                    人物车位置相关更新();
                    音效播放器.播放音效(音效播放器.移动音效);
                }

            }
            else if (方向 == "下")
            {
                // Row 5 is the lowest row the character may enter.
                if (当前Y < 5 && 获取物体(当前X, 当前Y + 1) == null && 车头是否可以被拉动("下"))
                {
                    当前Y++;
                    更新位置();
                    人物车位置相关更新();
                    音效播放器.播放音效(音效播放器.移动音效);
                }

            }
            else if (方向 == "左")
            {
                // Column 0 is the leftmost column the character may enter.
                if (当前X > 0 && 获取物体(当前X - 1, 当前Y) == null && 车头是否可以被拉动("左"))
                {
                    当前X--;
                    更新位置();
                    人物车位置相关更新();
                    音效播放器.播放音效(音效播放器.移动音效);
                }

            }
            else if (方向 == "右")
            {
                // Column 10 is the rightmost column the character may enter.
                if (当前X < 10 && 获取物体(当前X + 1, 当前Y) == null && 车头是否可以被拉动("右"))
                {
                    当前X++;
                    更新位置();
                    人物车位置相关更新();
                    音效播放器.播放音效(音效播放器.移动音效);
                }

            }

            // Recomputed after every press, even a refused one; the transforms are still at their
            // pre-tween positions here, and 绳子位置 corrects the angle on the following frames.
            绳子.transform.rotation = Quaternion.FromToRotation(Vector3.left, 车头坐标.transform.position - 手坐标.transform.position);

            //检测机关
            if (关卡管理器.机关检测())
            {
                音效播放器.播放音效(音效播放器.机关音效);
                if (车体方向数组[0] == "上")
                {
                    // The head steps up only if the cell above is on the board, empty in the grid,
                    // and not the character's cell; the character's cell is compared explicitly as
                    // well as the grid.
                    if (车头Y - 1 >= 0 && 获取物体(车头X, 车头Y - 1) == null)
                        if (车头X != 当前X || 车头Y - 1 != 当前Y)
                            车身移动("上", "上");
                }
                else if (车体方向数组[0] == "下")
                {
                    // A downward step is bounded by row 5, the same limit as the character's.
                    if (车头Y + 1 <= 5 && 获取物体(车头X, 车头Y + 1) == null)
                    {
                        if (车头X != 当前X || 车头Y + 1 != 当前Y)
                            车身移动("下", "下");
                    }

                }
                else if (车体方向数组[0] == "左")
                {
                    // Leftward step bounded by column 0, with the same grid and character tests.
                    if (车头X - 1 >= 0 && 获取物体(车头X - 1, 车头Y) == null)
                        if (车头X - 1 != 当前X || 车头Y != 当前Y)
                            车身移动("左", "左");
                }
                else if (车体方向数组[0] == "右")
                {
                    // Rightward step bounded by column 10, with the same grid and character tests.
                    if (车头X + 1 <= 10 && 获取物体(车头X + 1, 车头Y) == null)
                        if (车头X + 1 != 当前X || 车头Y != 当前Y)
                            车身移动("右", "右");
                }
            }



            //检测过关
            if (关卡管理器.过关检测())
            {
                // Once the level is cleared, movement stays locked until something else sets 可以移动
                // again, and the next-level button slides to anchored y 0 over one second.
                音效播放器.播放音效(音效播放器.火车音效);
                可以移动 = false;
                下一关按钮.DOAnchorPos3DY(0, 1f);
            }
        }

    }

    /// <summary>
    /// 控制进入下一个关卡的代码
    /// </summary>
    public void 点击下一关()
    {
        // The level number grows before 初始化关卡 gets it, so the new level is set up from the
        // incremented value; no upper bound is checked here.
        关卡管理器.当前关卡++;
        音效播放器.主菜单播放音效(音效播放器.按钮音效);
        //更新限制关卡
        关卡管理器.初始化关卡(关卡管理器.当前关卡);
    }

    /// <summary>
    /// Plays the button sound and asks the application to quit; Application.Quit has no effect
    /// while running inside the Unity editor.
    /// </summary>
    public void 结束游戏()
    {
        音效播放器.主菜单播放音效(音效播放器.按钮音效);
        Application.Quit();
    }

    /// <summary>
    /// 用于填充7*7场景中的物体信息占位
    /// </summary>
    /// <param name="X">X下标</param>
    /// <param name="Y">Y下标</param>
    /// <param name="gameobject">填充的对象</param>
    public void 填入物体(int X, int Y, GameObject gameobject)
    {
        // Y picks the row array and X indexes into it. A Y outside 0..6 falls through to the empty
        // else and nothing is written, while an X past a row's length throws
        // IndexOutOfRangeException.
        if (Y == 0)
        {
            第1行数组[X] = gameobject;
        }
        else if (Y == 1)
        {
            第2行数组[X] = gameobject;
        }
        else if (Y == 2)
        {
            第3行数组[X] = gameobject;
        }
        else if (Y == 3)
        {
            第4行数组[X] = gameobject;
        }
        else if (Y == 4)
        {
            第5行数组[X] = gameobject;
        }
        else if (Y == 5)
        {
            第6行数组[X] = gameobject;
        }
        else if (Y == 6)
        {
            第7行数组[X] = gameobject;
        }
        else
        {
        }

    }

    /// <summary>
    /// 用于获取在7*7场景中的物体请求
    /// </summary>
    /// <param name="X">X下标</param>
    /// <param name="Y">Y下标</param>
    /// <returns></returns>
    public GameObject 获取物体(int X, int Y)
    {
        // Starting at null means a Y outside 0..6 returns null, which callers read as a free cell,
        // so callers bound Y themselves, as 移动 does; an X outside the row still throws.
        GameObject 物体 = null;
        if (Y == 0)
        {
            物体 = 第1行数组[X];
        }
        else if (Y == 1)
        {
            物体 = 第2行数组[X];
        }
        else if (Y == 2)
        {
            物体 = 第3行数组[X];
        }
        else if (Y == 3)
        {
            物体 = 第4行数组[X];
        }
        else if (Y == 4)
        {
            物体 = 第5行数组[X];
        }
        else if (Y == 5)
        {
            物体 = 第6行数组[X];
        }
        else if (Y == 6)
        {
            物体 = 第7行数组[X];
        }
        else
        {
        }
        return 物体;

    }

    /// <summary>
    /// 限制角色的操作
    /// </summary>
    /// <param name="方向">需要受限制的方向</param>
    /// <returns>能否允许移动</returns>
    public bool 车头是否可以被拉动(string 方向)
    {
        // Starts as allowed and turns false only when the train would have to be pulled but every
        // cell it could move into is occupied.
        bool 允许移动 = true;
        // With any length other than 2, such as the loose rope's 3, none of the branches run and
        // the move is allowed without touching the train.
        if (绳子长度 == 2)
        {
            // All positions here are the character's cell before the move, because 移动 changes 当前X
            // or 当前Y only after this returns true. In the pulling cases the train has already been
            // moved by 车身移动 before true comes back.
            if (方向 == "上")
            {
                // Same column: the head is pulled only when the character is already two or more
                // rows above it. For example, with the head in row 4 and the character in row 2
                // moving to row 1, the head steps up if the cell above it is free; otherwise the
                // move is refused.
                if (当前X == 车头X)
                {
                    if (当前Y <= 车头Y - 2)
                    {
                        if (获取物体(车头X, 车头Y - 1) != null)
                        {
                            允许移动 = false;
                        }
                        else
                        {
                            车身移动("上", "上");
                        }
                    }
                }

                else if (当前X < 车头X)
                {
                    // Same row, character to the left: pulled only when at least two columns away.
                    // If the cell left of the head is blocked, the head tries to step up instead.
                    if (当前Y == 车头Y)
                    {
                        if (当前X < 车头X - 1)
                        {
                            if (获取物体(车头X - 1, 车头Y) != null)
                            {
                                if (获取物体(车头X, 车头Y - 1) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("上", "上");
                                }
                            }
                            else
                            {
                                // Facing follows the larger gap. With the head at (5,3) and the
                                // character at (2,3), |dx| 3 > |dy| 0, so the head moves left
                                // facing left; equal gaps give the "上" facing.
                                if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                                {
                                    车身移动("左", "左");
                                }
                                else
                                {
                                    车身移动("左", "上");
                                }
                            }
                        }

                    }
                    else if (当前Y < 车头Y)
                    {
                        if (获取物体(车头X - 1, 车头Y) != null)
                        {
                            if (获取物体(车头X, 车头Y - 1) != null)
                            {
                                允许移动 = false;
                            }
                            else
                            {
                                车身移动("上", "上");
                            }
                        }
                        else
                        {
                            // Example: head (5,3) and character (4,2), with cell (4,3) free; |dx|
                            // 1 is not greater than |dy| 1, so the head moves to (4,3) and faces
                            // up.
                            if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                                车身移动("左", "左");
                            else
                                车身移动("左", "上");
                        }
                    }
                }
                else if (当前X > 车头X)
                {
                    // Mirror of the left-side cases, using 车头X + 1 and the "右" facing.
                    if (当前Y == 车头Y)
                    {
                        if (当前X > 车头X + 1)
                        {
                            if (获取物体(车头X + 1, 车头Y) != null)
                            {
                                if (获取物体(车头X, 车头Y - 1) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("上", "上");
                                }
                            }
                            else
                            {
                                // Same row to the right: for example, head (3,2) and character
                                // (6,2) give |dx| 3 > 0, so the head steps right facing right.
                                if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                                {
                                    车身移动("右", "右");
                                }
                                else
                                {
                                    车身移动("右", "上");
                                }

                            }
                        }

                    }
                    else if (当前Y < 车头Y)
                    {
                        if (获取物体(车头X + 1, 车头Y) != null)
                        {
                            if (获取物体(车头X, 车头Y - 1) != null)
                            {
                                允许移动 = false;
                            }
                            else
                            {
                                车身移动("上", "上");
                            }
                        }
                        else
                        {

                            if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                            {
                                车身移动("右", "右");
                            }
                            else
                            {
                                车身移动("右", "上");
                            }
                        }
                    }
                }
            }

            // Downward cases mirror the upward ones, using Y + 1 and the "下" facing; the diagonal
            // branches need the character below the head (当前Y > 车头Y).
            if (方向 == "下")
            {
                if (当前X == 车头X)
                {
                    // Example: head in row 1 and character in row 3 moving to row 4; the head
                    // steps down if cell 车头Y + 1 is free.
                    if (当前Y >= 车头Y + 2)
                    {
                        if (获取物体(车头X, 车头Y + 1) != null)
                        {
                            允许移动 = false;
                        }
                        else
                        {
                            车身移动("下", "下");
                        }
                    }
                }

                else if (当前X < 车头X)
                {
                    if (当前Y == 车头Y)
                    {
                        if (当前X < 车头X - 1)
                        {
                            if (获取物体(车头X - 1, 车头Y) != null)
                            {
                                if (获取物体(车头X, 车头Y + 1) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("下", "下");
                                }
                            }
                            else
                            {
                                if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                                {
                                    车身移动("左", "左");
                                }
                                else
                                {
                                    车身移动("左", "下");
                                }
                            }
                        }

                    }

                    else if (当前Y > 车头Y)
                    {
                        if (获取物体(车头X - 1, 车头Y) != null)
                        {
                            if (获取物体(车头X, 车头Y + 1) != null)
                            {
                                允许移动 = false;
                            }
                            else
                            {
                                车身移动("下", "下");
                            }
                        }
                        else
                        {
                            if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                            {
                                车身移动("左", "左");
                            }
                            else
                            {
                                车身移动("左", "下");
                            }
                        }
                    }
                }
                else if (当前X > 车头X)
                {
                    if (当前Y == 车头Y)
                    {
                        if (当前X > 车头X + 1)
                        {
                            if (获取物体(车头X + 1, 车头Y) != null)
                            {
                                if (获取物体(车头X, 车头Y + 1) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("下", "下");
                                }
                            }
                            else
                            {
                                if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                                {
                                    车身移动("右", "右");
                                }
                                else
                                {
                                    车身移动("右", "下");
                                }
                            }
                        }

                    }
                    else if (当前Y > 车头Y)
                    {
                        if (获取物体(车头X + 1, 车头Y) != null)
                        {
                            if (获取物体(车头X, 车头Y + 1) != null)
                            {
                                允许移动 = false;
                            }
                            else
                            {
                                车身移动("下", "下");
                            }
                        }
                        else
                        {
                            if (Mathf.Abs(车头X - 当前X) > Mathf.Abs(车头Y - 当前Y))
                            {
                                车身移动("右", "右");
                            }
                            else
                            {
                                车身移动("右", "下");
                            }
                        }
                    }
                }

            }

            // Leftward cases: on the same row the head is pulled once the character is two or more
            // columns left. Above or below, the head prefers a vertical step toward the
            // character's row and faces left, falling back to a step left.
            if (方向 == "左")
            {
                if (当前Y == 车头Y)
                {
                    if (当前X <= 车头X - 2)
                    {
                        if (获取物体(车头X - 1, 车头Y) != null)
                        {
                            允许移动 = false;
                        }
                        else
                        {
                            车身移动("左", "左");
                        }
                    }
                }

                else if (当前Y < 车头Y)
                {
                    if (当前X == 车头X)
                    {
                        // Example: head (5,4) and character (5,2); cell (5,3) is free, so
                        // 车身移动("上","左") puts the head at (5,3) facing left. If that cell is
                        // blocked, it tries (4,4) instead.
                        if (当前Y < 车头Y - 1)
                        {
                            if (获取物体(车头X, 车头Y - 1) != null)
                            {
                                if (获取物体(车头X - 1, 车头Y) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("左", "左");
                                }
                            }
                            else
                            {
                                车身移动("上", "左");
                            }
                        }

                    }
                    else if (当前X < 车头X)
                    {
                        if (获取物体(车头X, 车头Y - 1) != null)
                        {
                            if (获取物体(车头X - 1, 车头Y) != null)
                            {
                                允许移动 = false;
                            }
                            else
                            {
                                车身移动("左", "左");
                            }
                        }
                        else
                        {
                            车身移动("上", "左");
                        }
                    }
                    else if (当前X > 车头X)
                    {
                    }
                }
                else if (当前Y > 车头Y)
                {
                    // Below the head, the cases mirror those above it, using 车头Y + 1 and a "下"
                    // step.
                    if (当前X == 车头X)
                    {
                        if (当前Y > 车头Y + 1)
                        {
                            if (获取物体(车头X, 车头Y + 1) != null)
                            {
                                if (获取物体(车头X - 1, 车头Y) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("左", "左");
                                }
                            }
                            else
                            {
                                车身移动("下", "左");
                            }
                        }

                    }
                    else if (当前X < 车头X)
                    {
                        if (获取物体(车头X, 车头Y + 1) != null)
                        {
                            if (获取物体(车头X - 1, 车头Y) != null)
                            {
                                允许移动 = false;
                            }
                            else
                            {
                                车身移动("左", "左");
                            }
                        }
                        else
                        {
                            车身移动("下", "左");
                        }
                    }
                    else if (当前X > 车头X)
                    {
                    }
                }
            }

            // Rightward cases mirror the leftward ones, using 车头X + 1 and the "右" facing.
            if (方向 == "右")
            {
                if (当前Y == 车头Y)
                {
                    if (当前X >= 车头X + 2)
                    {
                        if (获取物体(车头X + 1, 车头Y) != null)
                        {
                            允许移动 = false;
                        }
                        else
                        {
                            车身移动("右", "右");
                        }
                    }
                }

                else if (当前Y < 车头Y)
                {
                    if (当前X == 车头X)
                    {
                        if (当前Y < 车头Y - 1)
                        {
                            if (获取物体(车头X, 车头Y - 1) != null)
                            {
                                if (获取物体(车头X + 1, 车头Y) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("右", "右");
                                }
                            }
                            else
                            {
                                车身移动("上", "右");
                            }
                        }

                    }
                    else if (当前X >= 车头X)
                    {
                        if (当前X > 车头X)
                        {
                            if (获取物体(车头X, 车头Y - 1) != null)
                            {
                                if (获取物体(车头X + 1, 车头Y) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("右", "右");
                                }
                            }
                            else
                            {
                                车身移动("上", "右");
                            }
                        }
                    }

                }
                else if (当前Y > 车头Y)
                {
                    if (当前X == 车头X)
                    {
                        if (当前Y > 车头Y + 1)
                        {
                            if (获取物体(车头X, 车头Y + 1) != null)
                            {
                                if (获取物体(车头X + 1, 车头Y) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("右", "右");
                                }
                            }
                            else
                            {
                                车身移动("下", "右");
                            }
                        }

                    }
                    else if (当前X >= 车头X)
                    {
                        if (当前X > 车头X)
                        {
                            if (获取物体(车头X, 车头Y + 1) != null)
                            {
                                if (获取物体(车头X + 1, 车头Y) != null)
                                {
                                    允许移动 = false;
                                }
                                else
                                {
                                    车身移动("右", "右");
                                }
                            }
                            else
                            {
                                车身移动("下", "右");
                            }
                        }
                    }
                }
            }
        }
        // True also covers every case where the train was just moved, so 移动 then moves the
        // character.
        return 允许移动;
    }

    /// <summary>
    /// 控制车体的移动
    /// </summary>
    /// <param name="移动方向">移动的方向</param>
    /// <param name="车头朝向">移动后头的朝向</param>
    public void 车身移动(string 移动方向, string 车头朝向)
    {
        // For any real direction the whole body shifts first: each part takes the cell and facing
        // of the part ahead, part 0 takes the head's old cell, and the vacated cells are cleared.
        // Passing "无" skips this, and only the head's facing, sprites and tweens are refreshed.
        if (移动方向 != "无")
        {
            // Going from the tail forward, each copy still reads the old value of the part ahead.
            // Example: parts at A, B, C with the head at H end up at H, A, B. Only the tail's
            // former cell stays cleared, because the others are written again below.
            for (int i = 车体坐标数组.Length - 1; i > 0; i--)
            {
                填入物体((int)车体坐标数组[i].x, (int)车体坐标数组[i].y, null);
                车体坐标数组[i] = 车体坐标数组[i - 1];
            }
            // Facings shift the same way, so the head's old facing passes into entry 1.
            for (int i = 车体方向数组.Length - 1; i > 0; i--)
            {
                车体方向数组[i] = 车体方向数组[i - 1];
            }
            车体坐标数组[0] = new Vector2(车头X, 车头Y);
            // The head's old cell is cleared here and filled again by part 0 in the refill loop.
            填入物体(车头X, 车头Y, null);
        }


        // The head moves one cell with no bounds or occupancy test, so callers check the target
        // cell first.
        if (移动方向 == "上")
        {
            车头Y--;
        }
        else if (移动方向 == "下")
        {
            车头Y++;
        }
        else if (移动方向 == "左")
        {
            车头X--;
        }
        else if (移动方向 == "右")
        {
            车头X++;
        }

        // The facing sets the head sprite, the flipX for horizontal sprites, and the rope anchor's
        // offset; any other string leaves all three unchanged.
        if (车头朝向 == "上")
        {
            车体方向数组[0] = "上";
            车头.GetComponent<SpriteRenderer>().sprite = 车头朝上;
            车头坐标.transform.localPosition = new Vector3(0f, 0.15f, 0f);
        }
        else if (车头朝向 == "下")
        {
            车体方向数组[0] = "下";
            车头.GetComponent<SpriteRenderer>().sprite = 车头朝下;
            车头坐标.transform.localPosition = new Vector3(0f, -0.15f, 0f);
        }
        else if (车头朝向 == "左")
        {
            车体方向数组[0] = "左";
            车头.GetComponent<SpriteRenderer>().sprite = 车头水平;
            车头.GetComponent<SpriteRenderer>().flipX = true;
            车头坐标.transform.localPosition = new Vector3(-0.15f, -0.05f, 0f);
        }
        else if (车头朝向 == "右")
        {
            车体方向数组[0] = "右";
            车头.GetComponent<SpriteRenderer>().sprite = 车头水平;
            车头.GetComponent<SpriteRenderer>().flipX = false;
            车头坐标.transform.localPosition = new Vector3(0.15f, -0.05f, 0f);
        }
        else
        {

        }

        // Refills the grid: each part's cell gets 车体数组[i + 1], and the head's cell gets 车头.
        for (int i = 车体坐标数组.Length - 1; i >= 0; i--)
        {
            填入物体((int)车体坐标数组[i].x, (int)车体坐标数组[i].y, 车体数组[i + 1]);
            填入物体(车头X, 车头Y, 车头);
        }
        // Starting at 1 skips the head; here 车体数组[i] and 车体方向数组[i] line up, both counting the head
        // as 0.
        for (int i = 1; i < 车体方向数组.Length; i++)
        {
            if (车体方向数组[i] == "上")
            {
                车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
            }
            else if (车体方向数组[i] == "下")
            {
                车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
            }
            else if (车体方向数组[i] == "左")
            {
                车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
            }
            else if (车体方向数组[i] == "右")
            {
                车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
            }
        }
        // Runs only after the grid and arrays hold their final values, so the tweens and sorting
        // orders use the new cells.
        更新车辆位置();
    }

    /// <summary>
    /// 切换角色图片
    /// </summary>
    public void 人物车位置相关更新()
    {
        // Picks the sprite from the character's position relative to the head. The same column
        // gives the up or down sprite; otherwise flipX mirrors when the character is left of the
        // head, and the row picks the diagonal or horizontal sprite.
        if (当前X - 车头X == 0)
        {
            if (当前Y > 车头Y)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物下1;
            }
            else
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物上1;
            }
        }
        else if (当前X - 车头X > 0)
        {

            角色.GetComponent<SpriteRenderer>().flipX = false;
            if (当前Y > 车头Y)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜右1;
            }
            else if (当前Y < 车头Y)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜左1;
            }
            else
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物水平1;
            }
        }
        else
        {
            // Example: character (3,4) and head (5,2) give dx -2, so flipX is true, and 4 > 2
            // picks 人物斜右1.
            角色.GetComponent<SpriteRenderer>().flipX = true;
            if (当前Y > 车头Y)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜右1;
            }
            else if (当前Y < 车头Y)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜左1;
            }
            else
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物水平1;
            }
        }
    }

    /// <summary>
    /// 播放角色的移动动画
    /// </summary>
    public void 人物动作()
    {
        // Ticks every frame from Update, so the frame rate does not change the half-second frame
        // swap.
        动画延迟 -= Time.deltaTime * 1f;
        if (动画延迟 < 0)
        {
            // Every half second the current frame is swapped for its partner. Only sprites from
            // these ten assets animate; down-facing and 斜右 frames get sorting order 15, the rest
            // 10.
            动画延迟 = 0.5f;

            // The comparisons are against the Sprite assets themselves, so 人物车位置相关更新 must assign
            // these same references for the chain to match.
            if (角色.GetComponent<SpriteRenderer>().sprite == 人物上1)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物上2;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物上2)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物上1;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物下1)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物下2;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 15;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物下2)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物下1;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 15;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物水平1)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物水平2;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物水平2)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物水平1;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜左1)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜左2;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 10;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜左2)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜左1;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 10;

            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜右1)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜右2;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 15;
            }
            else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜右2)
            {
                角色.GetComponent<SpriteRenderer>().sprite = 人物斜右1;
                角色.GetComponent<SpriteRenderer>().sortingOrder = 15;
            }
        }
    }

    /// <summary>
    /// 切换绳子的长度
    /// </summary>
    public void 绳长切换()
    {
        // Ignored while movement is locked, for example after a level is cleared.
        if (可以移动)
        {
            音效播放器.播放音效(音效播放器.绳子音效);
            // The button's current sprite decides the switch: long to short sets length 2 and the
            // tight rope sprite, and short to long sets 3 and the loose sprite. Any other sprite
            // changes nothing, although the sound has already played.
            if (绳子按钮.GetComponent<Image>().sprite == 长绳按钮)
            {
                绳子按钮.GetComponent<Image>().sprite = 短绳按钮;
                绳子.GetComponent<SpriteRenderer>().sprite = 紧绳图片;
                绳子长度 = 2;
            }
            else if (绳子按钮.GetComponent<Image>().sprite == 短绳按钮)
            {
                绳子按钮.GetComponent<Image>().sprite = 长绳按钮;
                绳子.GetComponent<SpriteRenderer>().sprite = 松绳图片;
                绳子长度 = 3;
            }
            else
            {

            }
        }
    }

    /// <summary>
    /// 控制绳子的位置姿势
    /// </summary>
    public void 绳子位置()
    {
        // Hand offset for each character frame; a sprite not in this list keeps the offset from
        // the last matched frame.
        if (角色.GetComponent<SpriteRenderer>().sprite == 人物上1)
        {
            手坐标.transform.localPosition = new Vector3(0f, -0.09f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物上2)
        {
            手坐标.transform.localPosition = new Vector3(0f, -0.08f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物下1)
        {
            手坐标.transform.localPosition = new Vector3(0f, -0.03f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物下2)
        {
            手坐标.transform.localPosition = new Vector3(0f, -0.02f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物水平1)
        {
            手坐标.transform.localPosition = new Vector3(-0.03f, -0.05f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物水平2)
        {
            手坐标.transform.localPosition = new Vector3(-0.05f, -0.05f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜左1)
        {
            手坐标.transform.localPosition = new Vector3(-0.015f, -0.09f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜左2)
        {
            手坐标.transform.localPosition = new Vector3(-0.02f, -0.09f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜右1)
        {
            手坐标.transform.localPosition = new Vector3(-0.07f, 0f, 0f);
        }
        else if (角色.GetComponent<SpriteRenderer>().sprite == 人物斜右2)
        {
            手坐标.transform.localPosition = new Vector3(-0.08f, 0f, 0f);
        }
        // Offsets are authored for the unflipped sprite, so flipX mirrors x; for example, 人物水平1's
        // -0.03 becomes 0.03.
        if (角色.GetComponent<SpriteRenderer>().flipX)
        {
            手坐标.transform.localPosition = new Vector3(-手坐标.transform.localPosition.x, 手坐标.transform.localPosition.y, 0f);
        }
        // The rope copies the hand's local position, which places it on the hand only when both
        // share the same parent transform.
        绳子.transform.localPosition = 手坐标.transform.localPosition;
        if (绳子.GetComponent<SpriteRenderer>().sprite == 松绳图片)
        {
            // Width is 0.2 of the world distance from the hand to the head anchor, so 5 units
            // gives 1.0; the loose rope is 0.06 thick and the tight one 0.02. SpriteRenderer.size
            // changes the drawn size in sliced or tiled draw mode.
            绳子.GetComponent<SpriteRenderer>().size = new Vector2((车头坐标.transform.position - 手坐标.transform.position).magnitude * 0.2f, 0.06f);

        }
        else
        {
            绳子.GetComponent<SpriteRenderer>().size = new Vector2((车头坐标.transform.position - 手坐标.transform.position).magnitude * 0.2f, 0.02f);
        }
        // FromToRotation from Vector3.left turns the rope so its local -X axis points from the
        // hand toward the head anchor.
        绳子.transform.rotation = Quaternion.FromToRotation(Vector3.left, 车头坐标.transform.position - 手坐标.transform.position);
    }

    /// <summary>
    /// 控制相机的移动，用于主菜单时的动画
    /// 通过DoTween实现
    /// </summary>
    public void 镜头随机移动()
    {
        // Rescheduling stops as soon as 镜头移动 is false, which is how 关卡镜头 ends the loop.
        if (镜头移动)
        {
            float X, Y;
            // Float Random.Range includes both ends, so the target x is in 4..25 and y in 16..32,
            // with z fixed at -10.
            X = UnityEngine.Random.Range(4f, 25f);
            Y = UnityEngine.Random.Range(16f, 32f);
            // The tween lasts 12 s but the next call comes 4 s later, so the camera gets a fresh
            // target before it reaches the current one.
            游戏镜头.transform.DOMove(new Vector3(X, Y, -10), 12f);
            //延迟再次调用当前函数
            镜头移动协程 = StartCoroutine(关卡管理器.DelayToInvokeDo(() =>
            {
                镜头随机移动();
            }, 4f));
        }
    }

    /// <summary>
    /// 关卡镜头的效果
    /// </summary>
    public void 关卡镜头()
    {
        // Slides the menu up to 4000 and the game UI to 0 over 2 s; clearing 镜头移动 ends the drift
        // at its next scheduled call.
        主菜单.DOAnchorPos3DY(4000, 2f);
        游戏UI.DOAnchorPos3DY(0, 2f);
        音效播放器.主菜单播放音效(音效播放器.按钮音效);
        镜头移动 = false;
        游戏开始 = true;
        //延迟切换镜头
        StartCoroutine(关卡管理器.DelayToInvokeDo(() =>
        {
            // The cameras swap only after the 0.5 s delay passed to DelayToInvokeDo, while the UI
            // slide is already under way.
            游戏镜头2.enabled = true;
            游戏镜头.enabled = false;
        }, 0.5f));
    }

    /// <summary>
    /// 返回主菜单相关
    /// </summary>
    public void 回主菜单()
    {
        // Reverse of 关卡镜头: the menu slides back to 0 and the game UI down to -3240 over 2 s.
        主菜单.DOAnchorPos3DY(0, 2f);
        游戏UI.DOAnchorPos3DY(-3240f, 2f);
        // Set before the delayed call, so that the drift restarted inside it passes its flag
        // check.
        镜头移动 = true;
        游戏开始 = false;
        音效播放器.播放音效(音效播放器.按钮音效);
        //延迟切换镜头并开始镜头移动
        StartCoroutine(关卡管理器.DelayToInvokeDo(() =>
        {
            游戏镜头.enabled = true;
            游戏镜头2.enabled = false;
            // Stops the call still scheduled from before, so only one drift loop runs, then restarts
            // the drift only after 镜头移动 is set again, since the loop checks that flag.
            if (镜头移动协程 != null)
            {
                StopCoroutine(镜头移动协程);
            }
            镜头随机移动();
        }, 0.5f));
    }

    /// <summary>
    /// 重置7*7的场景，以便生成新一轮的场景
    /// </summary>
    public void 重置所有数组()
    {
        // 第1行数组.Length bounds the loop for every row listed, so each of those rows must be at
        // least that long.
        for (int i = 0; i < 第1行数组.Length; i++)
        {
            第1行数组[i] = null;
            第2行数组[i] = null;
            第3行数组[i] = null;
            第4行数组[i] = null;
            第5行数组[i] = null;
            第6行数组[i] = null;
        }
    }

    /// <summary>
    /// 重置1号列车
    /// </summary>
    public void 初始化一号列车()
    {
        for (int i = 0; i < 一号车体数组.Length; i++)
        {
            // Every part of train 1 goes back to local (-4.8, 0, 0), stacked on one point; the
            // following steps spread them out 1.6 units apart as the head leads.
            一号车体数组[i].transform.localPosition = new Vector3(-4.8f, 0f, 0f);
        }
        一号车当前位置序号 = 0;
    }

    /// <summary>
    /// 对1号列车的移动控制，内建一循环周期，使得1号列车一直循环出现在场景中
    /// </summary>
    public void 一号车移动()
    {
        // Each call plays one step and reschedules itself 0.1 s later. After the last step the
        // train resets instead of moving, and the next call starts again from step 0.
        if (一号车当前位置序号 < 一号车方向序列.Length)
        {
            if (!游戏开始)
            {
                // Only on the menu and during the first 40 steps; the integer Random.Range(0, 60)
                // yields 0..59, so each step has a 1 in 60 chance of playing the sound.
                if (一号车当前位置序号 < 40)
                {
                    if (UnityEngine.Random.Range(0, 60) == 1)
                    {
                        音效播放器.列车1播放音效(音效播放器.火车音效);
                    }
                }
            }

            if (一号车方向序列[一号车当前位置序号] == "上")
            {
                一号车当前位置序号++;
                // Parts shift from the back: 3 takes 2's place, 2 takes 1's, 1 takes the head's,
                // and the head then moves 1.6 units up, one board cell.
                一号车体数组[3].transform.localPosition = 一号车体数组[2].transform.localPosition;
                一号车体数组[2].transform.localPosition = 一号车体数组[1].transform.localPosition;
                一号车体数组[1].transform.localPosition = 一号车体数组[0].transform.localPosition;
                一号车体数组[0].transform.localPosition = 一号车体数组[0].transform.localPosition + new Vector3(0f, 1.6f, 0f);
                // Body sprites are chosen from the facing entries before the head's new facing is
                // written at the end, so entry 0 still holds the previous step's direction during
                // this loop.
                for (int i = 1; i < 一号车体数组.Length; i++)
                {
                    if (一号车体方向数组[i - 1] == "上")
                    {
                        一号车体方向数组[i] = "上";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "下")
                    {
                        一号车体方向数组[i] = "下";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "左")
                    {
                        一号车体方向数组[i] = "左";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (一号车体方向数组[i - 1] == "右")
                    {
                        一号车体方向数组[i] = "右";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                // The head's sprite and facing entry are written last, ready for the next step.
                一号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头朝上;
                一号车体方向数组[0] = "上";
            }
            else if (一号车方向序列[一号车当前位置序号] == "下")
            {
                一号车当前位置序号++;
                一号车体数组[3].transform.localPosition = 一号车体数组[2].transform.localPosition;
                一号车体数组[2].transform.localPosition = 一号车体数组[1].transform.localPosition;
                一号车体数组[1].transform.localPosition = 一号车体数组[0].transform.localPosition;
                一号车体数组[0].transform.localPosition = 一号车体数组[0].transform.localPosition + new Vector3(0f, -1.6f, 0f);
                for (int i = 1; i < 一号车体数组.Length; i++)
                {
                    if (一号车体方向数组[i - 1] == "上")
                    {
                        一号车体方向数组[i] = "上";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "下")
                    {
                        一号车体方向数组[i] = "下";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "左")
                    {
                        一号车体方向数组[i] = "左";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (一号车体方向数组[i - 1] == "右")
                    {
                        一号车体方向数组[i] = "右";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                一号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头朝下;
                一号车体方向数组[0] = "下";
            }
            else if (一号车方向序列[一号车当前位置序号] == "左")
            {
                一号车当前位置序号++;
                一号车体数组[3].transform.localPosition = 一号车体数组[2].transform.localPosition;
                一号车体数组[2].transform.localPosition = 一号车体数组[1].transform.localPosition;
                一号车体数组[1].transform.localPosition = 一号车体数组[0].transform.localPosition;
                // A left step also flips the horizontal head sprite; the right step clears the
                // flip again.
                一号车体数组[0].transform.localPosition = 一号车体数组[0].transform.localPosition + new Vector3(-1.6f, 0f, 0f);
                for (int i = 1; i < 一号车体数组.Length; i++)
                {
                    if (一号车体方向数组[i - 1] == "上")
                    {
                        一号车体方向数组[i] = "上";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "下")
                    {
                        一号车体方向数组[i] = "下";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "左")
                    {
                        一号车体方向数组[i] = "左";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (一号车体方向数组[i - 1] == "右")
                    {
                        一号车体方向数组[i] = "右";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                一号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头水平;
                一号车体数组[0].GetComponent<SpriteRenderer>().flipX = true;
                一号车体方向数组[0] = "左";
            }
            else if (一号车方向序列[一号车当前位置序号] == "右")
            {
                一号车当前位置序号++;
                一号车体数组[3].transform.localPosition = 一号车体数组[2].transform.localPosition;
                一号车体数组[2].transform.localPosition = 一号车体数组[1].transform.localPosition;
                一号车体数组[1].transform.localPosition = 一号车体数组[0].transform.localPosition;
                一号车体数组[0].transform.localPosition = 一号车体数组[0].transform.localPosition + new Vector3(1.6f, 0f, 0f);
                for (int i = 1; i < 一号车体数组.Length; i++)
                {
                    if (一号车体方向数组[i - 1] == "上")
                    {
                        一号车体方向数组[i] = "上";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "下")
                    {
                        一号车体方向数组[i] = "下";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (一号车体方向数组[i - 1] == "左")
                    {
                        一号车体方向数组[i] = "左";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (一号车体方向数组[i - 1] == "右")
                    {
                        一号车体方向数组[i] = "右";
                        一号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                一号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头水平;
                一号车体数组[0].GetComponent<SpriteRenderer>().flipX = false;
                一号车体方向数组[0] = "右";
            }
        }
        else
        {
            // Out of steps: the train is stacked back at its start and the index reset, and the
            // call below still reschedules.
            初始化一号列车();
        }

        //延迟再次调用当前函数
        StartCoroutine(关卡管理器.DelayToInvokeDo(() =>
        {
            一号车移动();
        }, 0.1f));
    }

    /// <summary>
    /// 重置2号列车
    /// </summary>
    public void 初始化二号列车()
    {
        for (int i = 0; i < 二号车体数组.Length; i++)
        {
            // Same reset as train 1, using train 2's arrays.
            二号车体数组[i].transform.localPosition = new Vector3(-4.8f, 0f, 0f);
        }
        二号车当前位置序号 = 0;
    }

    /// <summary>
    /// 对2号列车的移动控制，内建一循环周期，使得2号列车一直循环出现在场景中
    /// </summary>
    public void 二号车移动()
    {
        // Same stepping as train 1 with its own arrays; random sounds only play during its first
        // 30 steps while on the menu.
        if (二号车当前位置序号 < 二号车方向序列.Length)
        {
            if (!游戏开始)
            {
                if (二号车当前位置序号 < 30)
                {
                    if (UnityEngine.Random.Range(0, 60) == 1)
                    {
                        音效播放器.列车2播放音效(音效播放器.火车音效);
                    }
                }
            }

            if (二号车方向序列[二号车当前位置序号] == "上")
            {
                二号车当前位置序号++;
                二号车体数组[3].transform.localPosition = 二号车体数组[2].transform.localPosition;
                二号车体数组[2].transform.localPosition = 二号车体数组[1].transform.localPosition;
                二号车体数组[1].transform.localPosition = 二号车体数组[0].transform.localPosition;
                // The head moves one 1.6-unit cell up after the parts behind it take the places
                // ahead of them.
                二号车体数组[0].transform.localPosition = 二号车体数组[0].transform.localPosition + new Vector3(0f, 1.6f, 0f);
                for (int i = 1; i < 二号车体数组.Length; i++)
                {
                    if (二号车体方向数组[i - 1] == "上")
                    {
                        二号车体方向数组[i] = "上";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "下")
                    {
                        二号车体方向数组[i] = "下";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "左")
                    {
                        二号车体方向数组[i] = "左";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (二号车体方向数组[i - 1] == "右")
                    {
                        二号车体方向数组[i] = "右";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                二号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头朝上;
                二号车体方向数组[0] = "上";
            }
            else if (二号车方向序列[二号车当前位置序号] == "下")
            {
                二号车当前位置序号++;
                二号车体数组[3].transform.localPosition = 二号车体数组[2].transform.localPosition;
                二号车体数组[2].transform.localPosition = 二号车体数组[1].transform.localPosition;
                二号车体数组[1].transform.localPosition = 二号车体数组[0].transform.localPosition;
                二号车体数组[0].transform.localPosition = 二号车体数组[0].transform.localPosition + new Vector3(0f, -1.6f, 0f);
                for (int i = 1; i < 二号车体数组.Length; i++)
                {
                    if (二号车体方向数组[i - 1] == "上")
                    {
                        二号车体方向数组[i] = "上";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "下")
                    {
                        二号车体方向数组[i] = "下";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "左")
                    {
                        二号车体方向数组[i] = "左";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (二号车体方向数组[i - 1] == "右")
                    {
                        二号车体方向数组[i] = "右";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                二号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头朝下;
                二号车体方向数组[0] = "下";
            }
            else if (二号车方向序列[二号车当前位置序号] == "左")
            {
                二号车当前位置序号++;
                二号车体数组[3].transform.localPosition = 二号车体数组[2].transform.localPosition;
                二号车体数组[2].transform.localPosition = 二号车体数组[1].transform.localPosition;
                二号车体数组[1].transform.localPosition = 二号车体数组[0].transform.localPosition;
                二号车体数组[0].transform.localPosition = 二号车体数组[0].transform.localPosition + new Vector3(-1.6f, 0f, 0f);
                for (int i = 1; i < 二号车体数组.Length; i++)
                {
                    if (二号车体方向数组[i - 1] == "上")
                    {
                        二号车体方向数组[i] = "上";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "下")
                    {
                        二号车体方向数组[i] = "下";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "左")
                    {
                        二号车体方向数组[i] = "左";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (二号车体方向数组[i - 1] == "右")
                    {
                        二号车体方向数组[i] = "右";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                二号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头水平;
                二号车体数组[0].GetComponent<SpriteRenderer>().flipX = true;
                二号车体方向数组[0] = "左";
            }
            else if (二号车方向序列[二号车当前位置序号] == "右")
            {
                二号车当前位置序号++;
                二号车体数组[3].transform.localPosition = 二号车体数组[2].transform.localPosition;
                二号车体数组[2].transform.localPosition = 二号车体数组[1].transform.localPosition;
                二号车体数组[1].transform.localPosition = 二号车体数组[0].transform.localPosition;
                二号车体数组[0].transform.localPosition = 二号车体数组[0].transform.localPosition + new Vector3(1.6f, 0f, 0f);
                for (int i = 1; i < 二号车体数组.Length; i++)
                {
                    if (二号车体方向数组[i - 1] == "上")
                    {
                        二号车体方向数组[i] = "上";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "下")
                    {
                        二号车体方向数组[i] = "下";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身竖直;
                    }
                    else if (二号车体方向数组[i - 1] == "左")
                    {
                        二号车体方向数组[i] = "左";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                    else if (二号车体方向数组[i - 1] == "右")
                    {
                        二号车体方向数组[i] = "右";
                        二号车体数组[i].GetComponent<SpriteRenderer>().sprite = 车身水平;
                    }
                }
                二号车体数组[0].GetComponent<SpriteRenderer>().sprite = 车头水平;
                二号车体数组[0].GetComponent<SpriteRenderer>().flipX = false;
                二号车体方向数组[0] = "右";
            }
        }
        else
        {
            初始化二号列车();
        }

        //延迟再次调用当前函数
        StartCoroutine(关卡管理器.DelayToInvokeDo(() =>
        {
            二号车移动();
        }, 0.1f));
    }
}
