using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node in a view tree. addSubview and insertView also point the child's _superView back at this
/// view; removeView and removeViewAtIndex leave that back reference as it is.
/// </summary>
public class kView
{
    /// <summary>
    /// 親の view をいれる.
    /// </summary>
    protected kView _superView;

    /// <summary>
    /// 子の view をいれる.
    /// </summary>
    protected List<kView> _subviews;

    protected kProtocol _delegate;
    protected Rect _frame;

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public kView()
    {
        _subviews = new List<kView>();
        _superView = null;
        _frame = new Rect(0, 0, 0, 0);
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="frame">画面のサイズ</param>
    public kView(Rect frame)
    {
        _subviews = new List<kView>();
        _superView = null;
        _frame = frame;
    }

    /// <summary>
    /// 子の view のリストを渡す.
    /// </summary>
    /// <value>The subviews.</value>
    public List<kView> subviews
    {
        get
        {
            // This is the live list, so callers who change it change this view's children
            // directly, and no _superView is set.
            return _subviews;
        }
    }

    /// <summary>
    /// 子の view をいれる.
    /// </summary>
    /// <param name="view">子の view</param>
    public void addSubview(kView view)
    {
        _subviews.Add(view);
        view.setSuperView(this);
    }

    /// <summary>
    /// 子の view をいれる.
    /// </summary>
    /// <param name="view">子の view</param>
    /// <param name="index">挿入の場所</param>
    public void insertView(kView view, int index)
    {
        // An index equal to Count appends. Any other out-of-range index is ignored, so the view is
        // not added and its parent is not set.
        if (0 <= index && index <= _subviews.Count)
        {
            _subviews.Insert(index, view);
            view.setSuperView(this);
        }
    }

    /// <summary>
    /// 指定の場所の子の view を渡す.
    /// </summary>
    /// <returns>子の view</returns>
    /// <param name="index">挿入の場所</param>
    public kView viewAtIndex(int index)
    {
        // An out-of-range index gives null instead of throwing.
        if (0 <= index && index < _subviews.Count)
        {
            return _subviews[index];
        }
        return null;
    }

    /// <summary>
    /// 指定の場所の子の view の取得可能性を確認する.
    /// </summary>
    /// <returns>子の view</returns>
    /// <param name="view">取得可能性を確認される view</param>
    public int indexOfView(kView view)
    {
        int index = 0;
        foreach (kView v in _subviews)
        {
            // This compares references, so only the same instance matches. The result is -1 when
            // the view is absent.
            if (v == view)
            {
                return index;
            }
            index++;
        }
        return -1;
    }

    /// <summary>
    /// 指定の場所の子の view を削除する.
    /// </summary>
    /// <param name="view">削除される view</param>
    public void removeView(kView view)
    {
        // Only the first occurrence is removed. A view that is not a child is a no-op.
        _subviews.Remove(view);
    }

    /// <summary>
    /// 指定の場所の子の view を削除する.
    /// </summary>
    /// <param name="index">場所</param>
    public void removeViewAtIndex(int index)
    {
        // Unlike viewAtIndex, a bad index throws ArgumentOutOfRangeException.
        _subviews.RemoveAt(index);
    }

    /// <summary>
    /// Touch検出.
    /// </summary>
    /// <returns>判定</returns>
    /// <param name="point">画面の位置</param>
    public bool hitTest(Vector2 point)
    {
        // Any child hit counts, even outside this view's own frame. Frames are tested in the same
        // coordinates, with no parent offset.
        foreach (kView child in _subviews)
        {
            if (child.hitTest(point)) 
            {
                return true;
            }
        }
        // A zero-size frame, as from the default constructor, contains no point. Such a view is
        // hit only through its children.
        return _frame.Contains(point);
    }

    /// <summary>
    /// 描写.
    /// </summary>
    public virtual void render()
    {
    }

    protected void setSuperView(kView sView) {
        _superView = sView;
    }
}
