/*
 * Serializable pair of a scripting define symbol name and a flag saying whether it starts enabled;
 * KrakenLinker keeps a list of these.
 */
using System;
using UnityEngine;

/// <summary>
/// A scripting define symbol that belongs to a Kraken.
/// </summary>
[Serializable]
public class KrakenScriptingSymbol
{
    [SerializeField]
    string _symbol;

    [SerializeField]
    bool _startEnabled;

    public KrakenScriptingSymbol(string symbol, bool startEnabled)
    {
        this._symbol = symbol;
        this._startEnabled = startEnabled;
    }

    /// <summary>
    /// The single-argument form sets StartEnabled to true; KrakenLinker's single-symbol
    /// constructors rely on this default.
    /// </summary>
    public KrakenScriptingSymbol(string symbol)
    {
        this._symbol = symbol;
        this._startEnabled = true;
    }

    public string Symbol
    {
        get
        {
            return _symbol;
        }

        set
        {
            _symbol = value;
        }
    }

    public bool StartEnabled
    {
        get
        {
            return _startEnabled;
        }

        set
        {
            _startEnabled = value;
        }
    }
}
