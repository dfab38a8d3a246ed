/*
 * A non-generic SortedList that also carries an integer ID, which is set once in the constructor
 * and is read-only.
 */
using System.Collections;
using System.Collections.Generic;
using PRIRONOR;
using PRIRONOR.MathBase;

namespace PRIRONOR.DataStructures
{
    public class SortedListExt : SortedList
    {
    int _ID;
    public int ID
    {
    get { return _ID; }
    }
    	public SortedListExt( int ID)
        {
            _ID = ID;
        }
    }
}
