/*
 * Serializable set of nine public string fields, grouped as Imm, NoAns and Busy, each in plain,
 * Ext and Int forms.
 */
using System;
namespace Telvirex.TWS.GenericClass
{
  [Serializable]
  public class ForwardInfo
  {
    public string Imm;
    public string ImmExt;
    public string ImmInt;
    public string NoAns;
    public string NoAnsExt;
    public string NoAnsInt;
    public string Busy;
    public string BusyExt;
    public string BusyInt;
  }
}
