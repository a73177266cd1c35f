// Stand-in for the maker's window framework: the interfaces of panels and window views.
using System;
using UnityEngine;

namespace Acme.Gui.Interfaces
{
    public interface IPanel
    {
        string Uid { get; }
        void Attach(Transform parent);
        void Detach();
        void Listen();
        void Unlisten();
    }

    public interface IWindowView
    {
        void Show();
        void Hide(Action onComplete);
        void Unlisten();
    }

    public interface IPanelContainer : IWindowView
    {
        void Attach(IPanel panel);
    }

    /// <summary>
    /// A window that is opened with a parameter gets it before Show.
    /// </summary>
    public interface IWindowParameter<in TParam>
    {
        void SetParameter(TParam value);
    }
}
