/*
 * Holds an ordered list of controls for one screen, scales a design size to the real screen, and
 * turns touch begin, move and end events into button state changes and reflective calls to handler
 * methods on the scene subclass. Setting size computes one uniform scale that covers the screen
 * and a centring offset. TouchBegan picks the topmost visible control under the point and records
 * its index and an enlarged frame. TouchMoved switches that button between Highlighted and
 * OutOfBound by testing against the enlarged frame. TouchEnded, if the point is still inside,
 * resets the button and invokes the public method named by its methodName. _controlIndex and
 * _controlFrame are shared across the three calls, so they must arrive in begin, move, end order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class kScene : kProtocol {
    protected kSceneType _type;
    protected List<kControl> _controls;
    /// <summary>
    /// Index of the control picked by TouchBegan, or -1 when no touch is tracking a control; read
    /// by TouchMoved and TouchEnded.
    /// </summary>
    protected int _controlIndex;
    /// <summary>
    /// Frame of the picked control, grown by s_OffsetBound on every side, so a finger can drift
    /// slightly outside the control without cancelling the press.
    /// </summary>
    protected Rect _controlFrame;
    protected kSize _size;
    protected float _scale;
    protected Vector2 _scaleOffset;
    /// <summary>
    /// The base tolerance of 30 units is multiplied by the scene scale in the size setter.
    /// s_OffsetBound is static, so the last scene whose size was set decides the tolerance for
    /// every scene.
    /// </summary>
    private const float s_BaseOffsetBound = 30f;
    private static float s_OffsetBound = s_BaseOffsetBound;

    /// <summary>
    /// Scenes must be built from a size string; this parameterless constructor always throws.
    /// </summary>
    public kScene() {
        throw new ArgumentException("Doesn't support this method");
    }

    /// <summary>
    /// size is a "width,height" string parsed by kCommon.convertSize; a "*" width takes the screen
    /// size, which then makes the scale 1.
    /// </summary>
    public kScene(string size) {
        _controls = new List<kControl>();
        this.size = kCommon.convertSize(size);
    }

    public kSceneType type {
        get {
            return _type;
        }
    }

    public List<kControl> controls {
        get {
            return _controls;
        }
    }

    /// <summary>
    ///  アスペクト比が合わないので、解像度ベースにまず調整する.
    /// </summary>
    public kSize size {
        get {
            return _size;
        }
        set
        {
            _size = value;
            float width = Screen.width;
            float height = Screen.height;
            // Example: a 1280x768 design on a 1920x1080 screen gives scaleX 1.5 and scaleY about
            // 1.406. The larger value, 1.5, is kept, so the design covers the whole screen and any
            // overflow is cropped.
            float scaleX = width / _size.width;
            float scaleY = height / _size.height;

            // 画面サイズの縮尺率を計算
            _scale = Mathf.Max(scaleX, scaleY);
            // Scaling the tolerance keeps it the same fraction of the design size on every screen.
            s_OffsetBound = s_BaseOffsetBound * _scale;
            // From here on _size is in screen pixels, not design units; in the example it becomes
            // 1920x1152.
            _size.width *= _scale;
            _size.height *= _scale;
            // Overflow is split evenly, so offsets can be negative; in the example x is 0 and y is
            // (1080-1152)/2 = -36.
            _scaleOffset.x = (width - _size.width) / 2.0f;
            _scaleOffset.y = (height - _size.height) / 2.0f;
        }
    }

    public float scale {
        get {
            return _scale;
        }
    }

    public Vector2 scaleOffset {
        get {
            return _scaleOffset;
        }
    }
    /// <summary>
    /// コントローラーを Add  する.
    /// </summary>
    /// <param name="control">コントローラー</param>
    public void addControl(kControl control) 
    {
        _controls.Add(control);
    }

    /// <summary>
    /// 指定した位置に　コントローラーを　挿入する.
    /// </summary>
    /// <param name="control">コントローラー</param>
    /// <param name="index">位置</param>
    public void insertView(kControl control, int index) 
    {
        // Out-of-range indices are ignored without error; an index equal to Count appends.
        if (0 <= index && index <= _controls.Count) 
        {
            _controls.Insert(index, control);
        }
    }

    /// <summary>
    /// 指定した位置の　コントローラーを取得する.
    /// </summary>
    /// <param name="index">位置</param>
    public kControl viewAtIndex(int index) {
        // Returns null for any out-of-range index instead of throwing.
        if (0 <= index && index < _controls.Count) 
        {
            return _controls[index];
        }
        return null;
    }

    /// <summary>
    /// 指定した位置の　コントローラーの取得可能性を確認する.
    /// </summary>
    /// <param name="control">コントローラー</param>
    public int indexOfView(kControl control) 
    {
        // Linear search comparing with ==; returns the first match, or -1 if the control is not in
        // the list.
        int index = 0;
        foreach (kControl ctrl in _controls) 
        {
            if (ctrl == control) 
            {
                return index;
            }
            index ++;
        }
        return -1;
    }

    /// <summary>
    /// 指定した位置の　コントローラーの消す.
    /// </summary>
    /// <param name="control">コントローラー</param>
    public void removeView(kControl control) 
    {
        _controls.Remove(control);
    }

    /// <summary>
    /// 指定したロケーションの　コントローラーを　消す.
    /// </summary>
    /// <param name="index">位置</param>
    public void removeViewAtIndex(int index) 
    {
        // Unlike insertView there is no range check here, so List.RemoveAt throws
        // ArgumentOutOfRangeException for a bad index.
        _controls.RemoveAt(index);
    }

    /// <summary>
    /// コントローラーがどのエリアをタッチしたか確認する.
    /// 1. コントローラーリストの中で最後のを1から探す「上レイヤーだから」
    /// 2. 非表示・表示を確認していないとこを注一下
    /// 3. ロケーションの範囲を確認する
    /// </summary>
    /// <returns>判定</returns>
    /// <param name="point">ロケーション</param>
    public virtual bool TouchBegan(Vector2 point) {
        // Walks from the end, because controls later in the list are drawn on top and must win the
        // hit test.
        for (int i = _controls.Count - 1; i >= 0; i--) 
        {
            kControl ctrl = _controls[i];
            if (ctrl.hidden) 
            {
                continue;
            }

            if (ctrl.frame.Contains(point)) 
            {
                _controlIndex = i;
                _controlFrame = ctrl.frame;
                // Example: with scale 1.5 the tolerance is 45, so a frame of 100,100,200,80
                // becomes 55,55,290,170.
                _controlFrame.x -= s_OffsetBound;
                _controlFrame.y -= s_OffsetBound;
                _controlFrame.width += s_OffsetBound * 2;
                _controlFrame.height += s_OffsetBound * 2;
                // Only these three control types get a visual press state. Other controls are
                // still captured, but ThrowTouchEvent does nothing for them.
                if (ctrl is kButtonControl) {
                    ((kButtonControl)ctrl).state = kControlState.Highlighted;
                }
                else if (ctrl is kSwitchButtonControl) {
                    ((kSwitchButtonControl)ctrl).state = kControlState.Highlighted;
                }
                else if (ctrl is kAnimationButton) {
                    ((kAnimationButton)ctrl).state = kControlState.Highlighted;
                }
                return true;
            }
        }

        // No hit: clear the tracked index so that the following move and end events are ignored.
        _controlIndex = -1;
        return false;
    }

    /// <summary>
    /// Touch動かしている後の確認・設定.
    /// </summary>
    /// <param name="point">ロケーション</param>
    public virtual void TouchMoved(Vector2 point) {
        if (_controlIndex != -1) 
        {
            kControl ctrl = _controls[_controlIndex];
            // Leaving the enlarged frame shows OutOfBound and coming back restores Highlighted, so
            // a press can be cancelled by sliding off and resumed by sliding back.
            if (_controlFrame.Contains(point)) 
            {
                if (ctrl is kButtonControl) {
                    ((kButtonControl)ctrl).state = kControlState.Highlighted;
                }
                else if (ctrl is kSwitchButtonControl) {
                    ((kSwitchButtonControl)ctrl).state = kControlState.Highlighted;
                }
                else if (ctrl is kAnimationButton) {
                    ((kAnimationButton)ctrl).state = kControlState.Highlighted;
                }
            }
            else {
                if (ctrl is kButtonControl) {
                    ((kButtonControl)ctrl).state = kControlState.OutOfBound;
                }
                else if (ctrl is kSwitchButtonControl) {
                    ((kSwitchButtonControl)ctrl).state = kControlState.OutOfBound;
                }
                else if (ctrl is kAnimationButton) {
                    ((kAnimationButton)ctrl).state = kControlState.OutOfBound;
                }
            }
        }
    }

    /// <summary>
    /// Touchの最後の設定 【Ｍethod付け】.
    /// </summary>
    /// <param name="point">ロケーション</param>
    public virtual void TouchEnded(Vector2 point) {
        if (_controlIndex != -1) 
        {
            // Releasing outside the enlarged frame cancels the press: no handler runs and the
            // button keeps its OutOfBound state.
            if (_controlFrame.Contains(point)) 
            {
                ThrowTouchEvent(_controls[_controlIndex]);
            }
            // Cleared in every case, which ends tracking for this touch.
            _controlIndex = -1;
        }
    }

    /// <summary>
    /// 画面表示時のmethod.
    /// </summary>
    public virtual void render() 
    {
        // Draws in list order, so later controls paint over earlier ones; this matches the reverse
        // order used by the hit test.
        foreach (kControl ctrl in _controls) 
        {
            ctrl.render();
        }
    }

    /// <summary>
    /// Touchされたコントローラー付けのmethodを設定する.
    /// </summary>
    /// <param name="ctrl">Touchされたコントローラー</param>
    private void ThrowTouchEvent(kControl ctrl) 
    {
        if (ctrl is kButtonControl) 
        {
            kButtonControl sender = (kButtonControl)ctrl;
            // The state is reset to Normal before the handler runs, so a handler that switches
            // scenes leaves the button unpressed.
            sender.state = kControlState.Normal;

            // Looks up a public method on the runtime subclass by the button's methodName. The
            // method must take one parameter that accepts the control, as in
            // kTopScene.btnPlayGame_Click(kButtonControl). If no method has that name, the call is
            // skipped silently.
            System.Reflection.MethodInfo method = GetType().GetMethod(sender.methodName);
            if (method != null) 
            {
                object[] args = { ctrl };
                method.Invoke(this, args);
            }
        }
        else if (ctrl is kSwitchButtonControl) 
        {
            kSwitchButtonControl sender = (kSwitchButtonControl)ctrl;
            sender.state = kControlState.Normal;
            Debug.Log("DDDD " + sender.methodName);
            System.Reflection.MethodInfo method = GetType().GetMethod(sender.methodName);
            if (method != null) 
            {
                object[] args = { ctrl };
                method.Invoke(this, args);
            }
        }
        else if (ctrl is kAnimationButton)
        {
            kAnimationButton sender = (kAnimationButton)ctrl;
            sender.state = kControlState.Normal;
            System.Reflection.MethodInfo method = GetType().GetMethod(sender.methodName);
            if (method != null) 
            {
                object[] args = { ctrl };
                method.Invoke(this, args);
            }
        }
    }
}
