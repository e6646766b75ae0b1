/*
 * Serializable record of one kraken as stored in the controller settings: its name, stage, active
 * and required flags, scripting symbols, dependencies and bookkeeping flags. Every constructor
 * stamps UpdatedAt with the local current time and clears Outdated. The overloads differ only in
 * how the symbols, dependencies and warning flag arrive. At runtime KrakenController groups
 * linkers by InitializeOrder, skips inactive ones and waits only on required ones. It attaches the
 * live initializer through the Initializer property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Class that contains all the variables of a single kraken instance.
/// </summary>
[Serializable]
public class KrakenLinker {
    /// <summary>
    /// Not serialized, so it is null in the loaded asset until
    /// KrakenController.AttachInitialization sets it; a linker still without one is skipped when
    /// its stage runs.
    /// </summary>
    [NonSerialized]
    //Kraken's initializer
    KrakenInitializer initializer;

    //Private Serialized variables
    [SerializeField] KrakenInitializeOrder initializeOrder;
    /// <summary>
    /// When true, the controller counts this kraken toward its stage and hands it a callback that
    /// must be called before the next stage starts.
    /// </summary>
    [SerializeField] bool required;

    [SerializeField] string krakenName;
    [SerializeField] bool active;
    /// <summary>
    /// Kept as the long from DateTime.ToBinary because Unity's serializer cannot store DateTime;
    /// UpdatedAt converts both ways and keeps the DateTimeKind.
    /// </summary>
    [SerializeField] long updatedAt;
    [SerializeField] bool outdated;

    [SerializeField] List<KrakenScriptingSymbol> _scriptingSymbols;
    [SerializeField] bool _hasWarnings;
    [SerializeField] List<string> _dependencies;



    #region Constructors

    /// <summary>
    /// Default constructor for the Kraken class.
    /// </summary>
    /// <param name="name">Kraken's name (this is the one used in the Kraken controller)</param>
    /// <param name="isActive">State of the Kraken (from settings)</param>
    /// <param name="isRequired">Is required or not (wether we have to wait for it to finish or not)</param>
    /// <param name="initOrder">Type of Initialization Order we need to use (from settings)</param>
    /// <param name="scriptingsymbol">Scripting Symbol of the Kraken (this is set as Defined)</param>
    /// <param name="dependencies">Array of krakens that this Kraken needs to be initialized.</param>
    public KrakenLinker(string name, bool isActive, bool isRequired, KrakenInitializeOrder initOrder, string scriptingsymbol, params string[] dependencies)
    {
        // Wraps the single symbol in a KrakenScriptingSymbol that starts enabled and copies the
        // params array into a new list; _hasWarnings stays at its default false, and a call with
        // no dependencies gives an empty list.
        this.krakenName = name;
        this.active = isActive;
        this.initializeOrder = initOrder; 
        this.required = isRequired;
        this.UpdatedAt = System.DateTime.Now;
        outdated = false;

        _scriptingSymbols = new List<KrakenScriptingSymbol>();
        _scriptingSymbols.Add(new KrakenScriptingSymbol(scriptingsymbol));
        _dependencies = dependencies.ToList();
    }

    /// <summary>
    /// Stores the caller's dependency list itself, so later changes to that list show through
    /// Dependencies.
    /// </summary>
    public KrakenLinker(string name, bool isActive, bool isRequired, KrakenInitializeOrder initOrder, string scriptingsymbol, List<string> dependencies)
    {
        this.krakenName = name;
        this.active = isActive;
        this.initializeOrder = initOrder;
        this.required = isRequired;
        this.UpdatedAt = System.DateTime.Now;
        outdated = false;

        _scriptingSymbols = new List<KrakenScriptingSymbol>();
        _scriptingSymbols.Add(new KrakenScriptingSymbol(scriptingsymbol));
        _dependencies = dependencies;
        this._hasWarnings = false;
    }

    /// <summary>
    /// Same as the list overload, but also sets the warning flag from the argument.
    /// </summary>
    public KrakenLinker(string name, bool isActive, bool isRequired, KrakenInitializeOrder initOrder, string scriptingsymbol, bool hasWarnings, List<string> dependencies)
    {
        this.krakenName = name;
        this.active = isActive;
        this.initializeOrder = initOrder;
        this.required = isRequired;
        this.UpdatedAt = System.DateTime.Now;
        outdated = false;

        _scriptingSymbols = new List<KrakenScriptingSymbol>();
        _scriptingSymbols.Add(new KrakenScriptingSymbol(scriptingsymbol));
        _dependencies = dependencies;
        this._hasWarnings = hasWarnings;
    }

    /// <summary>
    /// Takes the symbol list as given instead of wrapping one symbol; a null list stays null.
    /// </summary>
    public KrakenLinker(string name, bool isActive, bool isRequired, KrakenInitializeOrder initOrder, List<KrakenScriptingSymbol> scriptingsymbols, List<string> dependencies)
    {
        this.krakenName = name;
        this.active = isActive;
        this.initializeOrder = initOrder;
        this.required = isRequired;
        this.UpdatedAt = System.DateTime.Now;
        outdated = false;

        _scriptingSymbols = scriptingsymbols;
        _dependencies = dependencies;
        this._hasWarnings = false;
    }

    /// <summary>
    /// Most general form: every serialized field except Outdated and the update time comes from the
    /// arguments.
    /// </summary>
    public KrakenLinker(string name, bool isActive, bool isRequired, KrakenInitializeOrder initOrder, List<KrakenScriptingSymbol> scriptingsymbols, bool hasWarnings, List<string> dependencies)
    {
        this.krakenName = name;
        this.active = isActive;
        this.initializeOrder = initOrder;
        this.required = isRequired;
        this.UpdatedAt = System.DateTime.Now;
        outdated = false;

        _scriptingSymbols = scriptingsymbols;
        _dependencies = dependencies;
        this._hasWarnings = hasWarnings;
    }
    #endregion
    /// <summary>
    /// Getter and setter for the Kraken's initializer.
    /// </summary>
    public KrakenInitializer Initializer
    {
        get { return this.initializer; }
        set { this.initializer = value; }
    }

    /// <summary>
    /// Getter and setter for Kraken's initialize order type (from Enum).
    /// </summary>
    public KrakenInitializeOrder InitializeOrder
    {
        // Changing this after the controller's Awake has no effect on that run, because Awake
        // sorts linkers into its stage lists once.
        get
        {
            return this.initializeOrder;
        }

        set
        {
            this.initializeOrder = value;
        }
    }

    /// <summary>
    /// Getter and setter for Kraken's required state (Boolean).
    /// </summary>
    public bool Required
    {
        get { return required; }
        set { required = value; }
    }

    /// <summary>
    /// Getter and setter for Kraken's name (String).
    /// </summary>
    public string KrakenName
    {
        get
        {
            return krakenName;
        }

        set
        {
            krakenName = value;
        }
    }
    /// <summary>
    /// Getter and setter for Kraken's state (Boolean).
    /// </summary>
    public bool Active
    {
        // Read when each stage starts, so a change made before that stage is reached still takes
        // effect.
        get
        {
            return active;
        }

        set
        {
            active = value;
        }
    }

    /// <summary>
    /// Getter and setter for Kraken's last update time (DateTime).
    /// </summary>
    public DateTime UpdatedAt
    {
        get
        {
            return DateTime.FromBinary(updatedAt);
        }

        set
        {

            updatedAt = value.ToBinary();
        }
    }

    /// <summary>
    /// Getter and setter for Kraken's outdated state (Boolean), this is used to verify if the Kraken is updated.
    /// </summary>
    public bool Outdated
    {
        get
        {
            return outdated;
        }

        set
        {
            outdated = value;
        }
    }

    /// <summary>
    /// Getter and setter for the Kraken's scriptingsymbols list.
    /// </summary>
    public List<KrakenScriptingSymbol> ScriptingSymbols
    {
        get
        {
            // Returns the stored list itself, so editing it changes this linker directly.
            return _scriptingSymbols;
        }

        set
        {
            _scriptingSymbols = value;
        }
    }

    /// <summary>
    /// Getter and setter for the Kraken's HasWarnings indicator.
    /// </summary>
    public bool HasWarnings
    {
        get
        {
            return _hasWarnings;
        }

        set
        {
            _hasWarnings = value;
        }
    }

    /// <summary>
    /// Getter and setter for the Kraken's list of Dependencies.
    /// </summary>
    public List<string> Dependencies
    {
        get
        {
            return _dependencies;
        }

        set
        {
            _dependencies = value;
        }
    }
}
