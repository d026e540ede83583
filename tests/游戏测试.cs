/*
 * xUnit tests that play the game through 程序 just as the console loop does: commands go through 执行,
 * and the board and state are read back. PlayerLoop, Input and the tweens are static and shared,
 * so tests run one at a time. Each test starts from the scene its own instance builds with 启动.
 * Helpers read the board rows without the status line, and the character and head cells as (X, Y).
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 播放循环是共用的，测试一个接一个地跑
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 每个测试都由 example/ 启动一个新场景，像玩家一样按键、点按钮、等待
/// </summary>
public class 游戏测试
{
    /// <summary>
    /// Clears level 1 by filling its four targets; two tests use it to reach the finished-level
    /// state.
    /// </summary>
    static readonly string[] 第一关过关 = { "start 1", "d", "d", "d", "d", "d", "space", "s", "a", "a", "s", "space", "s" };

    /// <summary>
    /// xUnit makes a new instance for each test, so this field initializer gives every Fact a new
    /// scene, and NewScene drops what the previous test left behind.
    /// </summary>
    readonly 游戏管理器 游戏 = 程序.启动();

    void 按(params string[] 命令们)
    {
        foreach (string 命令 in 命令们)
        {
            程序.执行(游戏, 命令);
        }
    }

    string 棋盘() => string.Join("\n", 程序.画面(游戏).Split('\n').Skip(1));

    (int, int) 角色() => (游戏.当前X, 游戏.当前Y);

    (int, int) 车头() => (游戏.车头X, 游戏.车头Y);

    [Fact]
    public void 主菜单镜头漂移背景火车按序列一步步走完再从头开始()
    {
        Vector3 镜头 = 游戏.游戏镜头.transform.position;
        按("wait 1");
        Assert.NotEqual(镜头, 游戏.游戏镜头.transform.position);
        int 序号 = 游戏.一号车当前位置序号;
        Assert.InRange(序号, 1, 20);
        // Train cars stand 1.6 units apart per step, and car 1 is one step behind the head. An
        // index between 1 and 20 means the first run of 右 is still going.
        Assert.Equal(1.6f * 序号, 游戏.一号车体数组[0].transform.position.x, 3);
        Assert.Equal(1.6f * (序号 - 1), 游戏.一号车体数组[1].transform.position.x, 3);

        // After the sequence restarts, the index is lower than before. The head x is then asserted
        // three 1.6 steps behind the first-lap formula, since -4.8 = -3 × 1.6.
        按("wait 4");
        Assert.InRange(游戏.一号车当前位置序号, 1, 序号 - 1);
        Assert.Equal(-4.8f + 1.6f * 游戏.一号车当前位置序号, 游戏.一号车体数组[0].transform.position.x, 3);
    }

    [Fact]
    public void 开始关卡摆好第一关半秒后切换镜头超出范围回主菜单()
    {
        // On row 2 the cars fill X 0 to 3 with the head at 3 and the character at 4; targets are
        // (5,2), (6,2), (7,2) and (7,3).
        按("start 1");
        Assert.Equal(string.Join("\n",
            "..........#",
            ".......#...",
            "cccH@ooo...",
            ".......o...",
            "#.........#",
            "###.#....##",
            "..........."), 棋盘());
        Assert.False(游戏.镜头移动);
        Assert.True(游戏.游戏镜头.enabled);
        按("wait 0.25");
        Assert.True(游戏.游戏镜头2.enabled);
        Assert.False(游戏.游戏镜头.enabled);

        // A level number past the last one sends the game back to the main menu.
        按("start 9");
        Assert.False(游戏.游戏开始);
        Assert.True(游戏.镜头移动);
    }

    [Fact]
    public void 紧绳时走开两格拉动车头车体逐格跟随()
    {
        // With the tight rope, the first step leaves the head at (3,2). Only the second, two cells
        // away, pulls it to (4,2), and each car takes the cell of the piece ahead.
        按("start 1", "d");
        Assert.Equal((3, 2), 车头());
        按("d");
        Assert.Equal((6, 2), 角色());
        Assert.Equal((4, 2), 车头());
        Assert.Equal(new[] { new Vector2(3, 2), new Vector2(2, 2), new Vector2(1, 2) }, 游戏.车体坐标数组);
        Assert.Equal(".cccHo@o...", 棋盘().Split('\n')[2]);
        // These asserts fix world x as 1.6 per cell plus 8.
        Assert.Equal(4 * 1.6f + 8f, 游戏.车头.transform.position.x, 3);
        Assert.Equal(3 * 1.6f + 8f, 游戏.车体数组[1].transform.position.x, 3);
        Assert.Same(游戏.音效播放器.移动音效, 游戏.音效播放器.音效播放器.clip);
    }

    [Fact]
    public void 空格松绳后走开不拉火车再按一次拉紧()
    {
        // Space toggles the rope length between 2 and 3 and swaps both sprites to match.
        按("start 1", "space");
        Assert.Equal(3, 游戏.绳子长度);
        Assert.Same(游戏.松绳图片, 游戏.绳子.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(游戏.长绳按钮, 游戏.绳子按钮.sprite);
        Assert.Same(游戏.音效播放器.绳子音效, 游戏.音效播放器.音效播放器.clip);
        按("d", "d");
        Assert.Equal((6, 2), 角色());
        Assert.Equal((3, 2), 车头());

        按("space");
        Assert.Equal(2, 游戏.绳子长度);
        Assert.Same(游戏.紧绳图片, 游戏.绳子.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(游戏.短绳按钮, 游戏.绳子按钮.sprite);
    }

    [Fact]
    public void R重新摆好当前关卡绳子重新拉紧()
    {
        按("start 1");
        string 开始 = 棋盘();
        按("d", "d", "d", "s", "space", "r");
        Assert.Equal(开始, 棋盘());
        Assert.Equal(2, 游戏.绳子长度);
        Assert.Same(游戏.音效播放器.按钮音效, 游戏.音效播放器.主菜单音效播放器.clip);
    }

    [Fact]
    public void Esc回主菜单半秒后切回主菜单镜头重新漂移()
    {
        // 等开始时的漂移停下、镜头的缓动走完
        按("start 1", "wait 13", "esc", "wait 0.25");
        Assert.False(游戏.游戏开始);
        Assert.True(游戏.游戏镜头.enabled);
        Assert.False(游戏.游戏镜头2.enabled);
        Vector3 镜头 = 游戏.游戏镜头.transform.position;
        按("wait 1");
        Assert.NotEqual(镜头, 游戏.游戏镜头.transform.position);

        // 在主菜单上再按Esc：漂移半秒后从头开始，旧的循环不再换目标，之后3.5秒镜头匀速移向同一个目标
        按("esc", "wait 0.25");
        Vector3 起点 = 游戏.游戏镜头.transform.position;
        按("wait 1.5");
        Vector3 中点 = 游戏.游戏镜头.transform.position;
        // Each "wait 1.5" actually runs 1.75 s because 执行 adds 0.25 s. Both intervals are equal,
        // so uniform motion still puts 中点 halfway between the two ends, within 0.001.
        按("wait 1.5");
        Assert.InRange((中点 - (起点 + 游戏.游戏镜头.transform.position) * 0.5f).magnitude, 0f, 0.001f);
    }

    [Fact]
    public void 第五关踩上机关把车头朝前推一格()
    {
        // The loose rope lets the character walk away without pulling, so the head reaches (3,2)
        // only through the mechanism.
        按("start 5", "space", "s", "s", "d", "d");
        Assert.Equal((6, 4), 角色());
        Assert.Equal((3, 2), 车头());
        Assert.Same(游戏.音效播放器.机关音效, 游戏.音效播放器.音效播放器.clip);
    }

    [Fact]
    public void 填满终点过关停止移动一秒内滑入下一关按钮()
    {
        按(第一关过关);
        Assert.False(游戏.可以移动);
        Assert.Same(游戏.音效播放器.火车音效, 游戏.音效播放器.音效播放器.clip);
        // The win command's own 0.25 s plus this wait make 1 s, by which time the button's y has
        // reached 0.
        按("wait 0.75");
        Assert.Equal(0f, 游戏.下一关按钮.anchoredPosition3D.y);

        // With 可以移动 false, space leaves the rope at 2 and w leaves the character at (7,5).
        按("space", "w");
        Assert.Equal(2, 游戏.绳子长度);
        Assert.Equal((7, 5), 角色());
    }

    [Fact]
    public void 下一关摆好第二关第五关之后回主菜单()
    {
        按(第一关过关);
        按("next");
        Assert.Equal(2, 游戏.关卡管理器.当前关卡);
        Assert.True(游戏.可以移动);
        Assert.Equal(string.Join("\n",
            ".c........#",
            ".c....oo...",
            ".cH.@oo##..",
            ".....##....",
            "#.........#",
            "###......##",
            "..........."), 棋盘());

        // "next" after level 5 returns to the main menu rather than building a sixth level.
        按("start 5", "next");
        Assert.False(游戏.游戏开始);
    }

    [Fact]
    public void 结束游戏调用ApplicationQuit()
    {
        按("quit");
        Assert.True(Application.isQuitting);
        Assert.Same(游戏.音效播放器.按钮音效, 游戏.音效播放器.主菜单音效播放器.clip);
    }

    [Fact]
    public void 每帧换走路帧手坐标跟随绳子从手连到车头()
    {
        SpriteRenderer 角色图片 = 游戏.角色.GetComponent<SpriteRenderer>();
        // 第一帧换成2，0.5秒后换回1
        Assert.Same(游戏.人物水平2, 角色图片.sprite);
        按("wait 0.25");
        Assert.Same(游戏.人物水平1, 角色图片.sprite);
        // Before any level starts, the hand sits at (-0.03, -0.05); a flipped character moves its
        // x to the other side.
        Assert.Equal(new Vector3(-0.03f, -0.05f, 0f), 游戏.手坐标.localPosition);

        // 车头在右下，人物翻转，手坐标也跟着翻转
        按("start 1", "w", "a", "a");
        Assert.True(角色图片.flipX);
        Assert.InRange(游戏.手坐标.localPosition.x, 0.015f, 0.02f);
        SpriteRenderer 绳子 = 游戏.绳子.GetComponent<SpriteRenderer>();
        float 距离 = (游戏.车头坐标.position - 游戏.手坐标.position).magnitude;
        // Rope width is 0.2 times the hand-to-head distance; its height is 0.02 when tight and
        // 0.06 when loose.
        Assert.Equal(距离 * 0.2f, 绳子.size.x, 4);
        Assert.Equal(0.02f, 绳子.size.y);
        按("space");
        Assert.Equal(0.06f, 绳子.size.y);
    }

    [Fact]
    public void 走出棋盘走进障碍物或绳子拉不动车头时原地不动()
    {
        // Two w moves take the character from row 2 to row 0, and the third would leave the board,
        // so it stays at (4,0).
        按("start 1", "w", "w", "w");
        Assert.Equal((4, 0), 角色());

        // The third s would enter (4,5), which is '#' on the level 1 board, so the character stops
        // at (4,4).
        按("start 1", "space", "s", "s", "s");
        Assert.Equal((4, 4), 角色());

        // 车头往右被障碍物挡住，往上有车体
        按("start 3", "d", "space", "w", "space", "d", "s");
        Assert.Equal((6, 1), 角色());
        Assert.Equal((3, 1), 车头());
    }

    [Fact]
    public void 终点有空格或其他物体时不过关()
    {
        按("start 1");
        关卡管理器 关卡 = 游戏.关卡管理器;
        // The win check needs every target cell to hold a train piece: one empty target or an
        // obstacle at (5,2) fails, and a car at (5,2) passes.
        Assert.False(关卡.过关检测());
        游戏.填入物体(7, 3, 游戏.车头);
        游戏.填入物体(7, 2, 游戏.车体数组[1]);
        游戏.填入物体(6, 2, 游戏.车体数组[2]);
        Assert.False(关卡.过关检测());
        游戏.填入物体(5, 2, 关卡.障碍物们[0]);
        Assert.False(关卡.过关检测());
        游戏.填入物体(5, 2, 游戏.车体数组[3]);
        Assert.True(关卡.过关检测());
    }

    [Fact]
    public void 机关不把车头推进被占的格子或角色的格子棋盘边上的格子照推()
    {
        // The first run ends with the head at (5,3) and the second at (5,4). In both, the
        // character ends on (6,4), so the mechanism did not push the head there.
        按("start 5", "s", "d", "w", "d", "a", "s", "s", "a", "d", "d");
        Assert.Equal((6, 4), 角色());
        Assert.Equal((5, 3), 车头());

        按("start 5", "s", "s", "d", "s", "d", "w");
        Assert.Equal((6, 4), 角色());
        Assert.Equal((5, 4), 车头());

        // 车头在第1行朝上，第0行还在棋盘上
        按("start 5", "w", "w", "s", "d", "s", "s", "space", "s", "d", "a", "d");
        Assert.Equal((4, 0), 车头());
    }
}
