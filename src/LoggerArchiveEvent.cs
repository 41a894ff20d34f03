/*
 * Event type whose payload is a single string.
 */
using Intel.Composite.Interface;

namespace Intel.DAL.Services.InternalLogging
{
    public class LoggerArchiveEvent : CompositeEvent<string>
    { }
}
