/*
 * Empty abstract root for event types such as Shot and Hit.
 */
namespace Selvovan.Standoff.Core
{
	public abstract class BaseEvent { }
}
