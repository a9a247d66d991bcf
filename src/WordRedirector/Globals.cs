/*
 * Holds the running ThisAddIn instance for static access; the designer's Initialize assigns it
 * once with Globals.ThisAddIn = this.
 */
using System;

namespace WordRedirector
{
#pragma warning disable 1591

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    sealed partial class Globals
    {
        #region Fields

    	 	/// <summary>
    	 	/// Null until that assignment, so any read earlier in startup gets null.
    	 	/// </summary>
    	 	static ThisAddIn _ThisAddIn;

        #endregion

        #region Properties    
        internal static ThisAddIn ThisAddIn 
        { 
        	get
        	{
        		return global::WordRedirector.Globals._ThisAddIn;
        	}
        	set
        	{
        		// A second assignment throws NotSupportedException instead of replacing the
        		// instance.
        		if ((global::WordRedirector.Globals._ThisAddIn == null))
        		{
        			global::WordRedirector.Globals._ThisAddIn = value;
        		}
        		else
        		{
        			throw new System.NotSupportedException();
        		}
        	}
        }
        #endregion

        #region Methods
        #endregion
    }

#pragma warning restore 1591
}
