// Stand-in for Office's command bars (Microsoft.Office.Core), not Office itself: controls are
// found by caption (a missing one throws), Add inserts at the 1-based position Before, and a
// button's Execute() is Word's click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars : List<CommandBar>
    {
        public CommandBar this[string name]
        {
            get { return this.FirstOrDefault(bar => bar.Name == name) ?? throw new ArgumentException("There is no command bar " + name); }
        }
    }

    public class CommandBar
    {
        public CommandBar(string name, params string[] buttons)
        {
            Name = name;
            Controls = new CommandBarControls(this);
            foreach (string caption in buttons)
            {
                Controls.Put(new CommandBarButton { Caption = caption }, Controls.Count);
            }
        }

        public string Name { get; }

        public CommandBarControls Controls { get; }
    }

    public class CommandBarControls : List<CommandBarControl>
    {
        private readonly CommandBar _bar;

        internal CommandBarControls(CommandBar bar)
        {
            _bar = bar;
        }

        /// <summary>
        /// Only captions are matched here; Office also accepts a 1-based index number, which this
        /// cast to string rejects.
        /// </summary>
        public CommandBarControl this[object Index]
        {
            get { return Find(control => control.Caption == (string)Index) ?? throw new ArgumentException("There is no " + Index + " on " + _bar.Name); }
        }

        /// <summary>
        /// Type, Id, Parameter and Temporary are ignored and a button is always made; Before must
        /// be an int, whereas Office appends at the end when it is omitted.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            return Put(new CommandBarButton(), (int)Before - 1);
        }

        internal CommandBarControl Put(CommandBarControl control, int index)
        {
            control.Parent = this;
            Insert(index, control);
            return control;
        }
    }

    public class CommandBarControl
    {
        internal CommandBarControls Parent;

        public string Caption { get; set; }

        public string Tag { get; set; }

        public bool Visible { get; set; } = true;

        public void Delete(object Temporary)
        {
            Parent.Remove(this);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup(CommandBar commandBar)
        {
            Caption = commandBar.Name;
            CommandBar = commandBar;
        }

        public CommandBar CommandBar { get; }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public stdole.IPictureDisp Picture { get; set; }

        // Word's own side: a click on the button.
        public void Execute()
        {
            bool cancelDefault = false;
            Click?.Invoke(this, ref cancelDefault);
        }
    }
}
