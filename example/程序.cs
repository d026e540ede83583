/*
 * Runs the game from the console. It builds the scene, then advances PlayerLoop in fixed
 * 1/60-second frames. Each input line becomes a one-frame key press, a call to a 游戏管理器 or 关卡管理器
 * method, or a wait, and a text view is printed after every command. The tests drive the same 启动,
 * 执行 and 画面 path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// 启动游戏：搭建场景，以每秒60帧运行，从标准输入一行读一条命令，每条命令之后把画面打印成文字
/// </summary>
public static class 程序
{
    static readonly Dictionary<string, KeyCode> 按键 = new Dictionary<string, KeyCode>
    {
        { "w", KeyCode.W }, { "a", KeyCode.A }, { "s", KeyCode.S }, { "d", KeyCode.D },
        { "space", KeyCode.Space }, { "r", KeyCode.R }, { "esc", KeyCode.Escape },
    };

    static void Main()
    {
        游戏管理器 游戏 = 启动();
        Console.WriteLine(画面(游戏));
        string 命令;
        // The loop ends once Application.Quit has set isQuitting, or when ReadLine returns null at
        // the end of input.
        while (!Application.isQuitting && (命令 = Console.ReadLine()) != null)
        {
            执行(游戏, 命令);
            Console.WriteLine(画面(游戏));
        }
    }

    /// <summary>
    /// 搭建场景，先过0.25秒，让各脚本的 Start 运行
    /// </summary>
    public static 游戏管理器 启动()
    {
        游戏管理器 游戏 = 场景.搭建();
        运行(0.25f);
        return 游戏;
    }

    /// <summary>
    /// 按键只按一帧；按钮调用场景中按钮所接的方法；之后过0.25秒，让0.2秒的移动走完
    /// </summary>
    public static void 执行(游戏管理器 游戏, string 命令)
    {
        // RemoveEmptyEntries lets repeated spaces through; an empty line yields no words and falls
        // through to the help line.
        string[] 词 = 命令.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (词.Length == 1 && 按键.TryGetValue(词[0], out KeyCode 键))
        {
            // PressKey only records the key, and the next Frame releases it at its end, so
            // GetKeyDown sees it for exactly one frame.
            Input.PressKey(键);
        }
        else if (词.Length == 2 && 词[0] == "start" && int.TryParse(词[1], out int 关卡数))
        {
            游戏.关卡镜头();
            游戏.关卡管理器.初始化关卡(关卡数);
        }
        else if (词.Length == 1 && 词[0] == "next")
        {
            游戏.点击下一关();
        }
        else if (词.Length == 1 && 词[0] == "quit")
        {
            游戏.结束游戏();
        }
        else if (词.Length == 2 && 词[0] == "wait" && float.TryParse(词[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float 秒))
        {
            运行(秒);
        }
        else
        {
            Console.WriteLine("命令: w a s d space r esc | start N | next | quit | wait S");
        }
        // This runs after every command, help and wait included. For example, "wait 1" advances 60
        // + 15 = 75 frames, which is 1.25 s.
        运行(0.25f);
    }

    public static void 运行(float 秒)
    {
        // The frame count is rounded: 0.25 s gives 15 frames, 0.01 s gives 1, and anything under
        // 1/120 s gives none.
        for (int 帧 = 0; 帧 < MathF.Round(秒 * 60f); 帧++)
        {
            PlayerLoop.Frame(1f / 60f);
        }
    }

    /// <summary>
    /// 主菜单：一行镜头和两列背景火车车头的位置；关卡中：一行状态，再加7行11格的棋盘
    /// </summary>
    public static string 画面(游戏管理器 游戏)
    {
        string 镜头 = 游戏.游戏镜头.enabled ? "游戏镜头" : "游戏镜头2";
        if (!游戏.游戏开始)
        {
            return $"主菜单  {镜头}  游戏镜头{坐标(游戏.游戏镜头.transform.position)}  一号列车{坐标(游戏.一号车体数组[0].transform.position)}  二号列车{坐标(游戏.二号车体数组[0].transform.position)}";
        }
        // The exact comparison with 0 holds because a tween sets its end value exactly on its last
        // frame.
        string 按钮 = 游戏.下一关按钮.anchoredPosition3D.y == 0f ? "在视野内" : "不在视野内";
        string 状态 = $"关卡 {游戏.关卡管理器.当前关卡}  绳子长度 {游戏.绳子长度}  可以移动 {游戏.可以移动}  下一关按钮{按钮}  {镜头}";
        // Rows Y = 0 to 6 print top to bottom and columns X = 0 to 10 left to right; each row
        // starts with a newline, so the status line comes first.
        return 状态 + string.Concat(Enumerable.Range(0, 7).Select(Y => "\n" + string.Concat(Enumerable.Range(0, 11).Select(X => 格子(游戏, X, Y)))));
    }

    static string 坐标(Vector3 位置) => $"({位置.x:0.00}, {位置.y:0.00})";

    /// <summary>
    /// @ 角色，H 车头，c 车体，# 其他物体（障碍物），o 空的终点，* 机关，. 空格
    /// </summary>
    static char 格子(游戏管理器 游戏, int X, int Y)
    {
        GameObject 物体 = 游戏.获取物体(X, Y);
        // The character's cell is checked first, so '@' wins over any object 获取物体 returns for that
        // cell. After it come the object, 'o', '*' and '.' in that order.
        if (X == 游戏.当前X && Y == 游戏.当前Y)
        {
            return '@';
        }
        if (物体 != null)
        {
            // Reference comparisons: only the 车头 object gives 'H', any other element of 车体数组 gives
            // 'c', and everything else gives '#'.
            return 物体 == 游戏.车头 ? 'H' : 游戏.车体数组.Contains(物体) ? 'c' : '#';
        }
        if (游戏.关卡管理器.最终坐标数组.Any(终点 => 终点.x == X && 终点.y == Y))
        {
            return 'o';
        }
        return 游戏.关卡管理器.机关坐标数组.x == X && 游戏.关卡管理器.机关坐标数组.y == Y ? '*' : '.';
    }
}
