/*
 * Contract for a window that takes a free-form parameter object and reports its kind as a
 * read-only EWindow value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SELDAREX_GenericClass_SL;
using SELDAREX_Constants_SL;
using SELDAREX_Localizing_SL;
using System.Windows.Interop;
using DalvaTro.Alerter;

namespace DalvaTro.GenericWindow
{
    public interface IGenericWindow
    {
        Object Parameter { get; set; }
        EWindow WindowType { get; }
    }
}
