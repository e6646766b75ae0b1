/*
 * Stages in which KrakenController starts the krakens, in this order; NoInitialization is never
 * started.
 */
public enum KrakenInitializeOrder
{
    NoInitialization,
    First,
    Second,
    Third
}
