/*
 * A List that raises OnAdded after each item added through its own Add; EventArgsAdded carries the
 * item that was added.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Base
{
    public delegate void EventHandlerAdded<T>(object sender, EventArgsAdded<T> e);
    public class ListNotify<T> : List<T>
    {
        #region 事件
        public event EventHandlerAdded<T> OnAdded; 
        #endregion

        /// <summary>
        /// "new" hides List.Add, so calls made through a List&lt;T&gt; reference, and AddRange or
        /// Insert, raise no event.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            //进行通知
            if (OnAdded != null)
                OnAdded(this, new EventArgsAdded<T>(item));
        }
    }

    public class EventArgsAdded<T>:EventArgs
    {
        #region 属性
        public T Item
        {
            get { return _item; }
        }
        #endregion
        private T _item = default(T);

        #region 构造函数
        public EventArgsAdded(T item)
        {
            this._item = item;
        } 
        #endregion
    }
}
