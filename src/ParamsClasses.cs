/*
 * Shapes that LitJson maps the online-parameter reply onto: an envelope with code, count and
 * message, and a list of name/value entries carrying a remark.
 */
using System.Collections.Generic;
using UnityEngine;

public class DGParamsData
{
    public int code;
    public int dataCount;
    public string message;

    public List<DGParamUnit> dataList = new List<DGParamUnit>();
}

public class DGParamUnit
{
    public string name;
    public string value;
    public string remark;

    public DGParamUnit()
    {

    }

    public DGParamUnit(string name,string value,string remark)
    {
        this.name = name;
        this.value = value;
        this.remark = remark;
    }
}
