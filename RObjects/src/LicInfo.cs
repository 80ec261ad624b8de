/*
 * Defines license records as plain public fields, each carrying name and value attributes; both
 * types are serializable so lists of them can cross remoting boundaries by value.
 */
namespace RObjects
{
using System;
using System.Collections.Generic;

[System.SerializableAttribute()]
public class LicInfo {
    
    /// <summary>
    /// Starts as an empty list, so a new record has no attributes.
    /// </summary>
    public List<AttributeInfo> attributes = new List<AttributeInfo>();
    
    public string swid;
    
    public string code;
    
    public string name;
    
    public string user;
    
    public int numberofclients;
    
    public bool timelimited;
    
    public string expires;
    
    public int daysleft;
}
 
[System.SerializableAttribute()]
public class AttributeInfo {
    
    public string name;
    
    public string value;
    }
}
