/*
 * Base type for each kraken's startup hook. KrakenController calls Initialize for every active
 * linker in a stage. For required linkers it waits until the passed Callback is invoked, so an
 * override must call a non-null Callback or that stage never ends.
 */
using UnityEngine;

/// <summary>
/// This is the parent class that every initializer of Krakens has. Each Kraken package has its own KrakenInitializer script that inherits from this
/// </summary>
public abstract class KrakenInitializer
{

    /// <summary>
    /// Class that contains all the variables of the corresponding kraken instance. 
    /// Only used from the Kraken controller, read only.
    /// </summary>
    public abstract KrakenLinker Link
    {
        // Read only when the settings hold no linker with this name; the returned linker is then
        // added to that list.
        get;
    }

    /// <summary>
    /// This is the main public method of the Initializer. 
    /// </summary>
    /// <param name="parameters">Parameters sent by the Kraken controller</param>
    public abstract void Initialize(KrakenInitParameters parameters);

    /// <summary>
    /// Optional method for attaching initializer, it doesn't have to be here.
    /// </summary>
    /// <param name="name">Name of the kraken</param>
    /// <param name="initializer">Initializer to attach</param>
    protected static void AttachToKrakenInitialization(string name, KrakenInitializer initializer)
    {
        KrakenController.AttachInitialization(name, initializer);
    }
}
