/*
 * Subscribes a console printer to Shot, creates a MonoMessageBus, publishes two Shots, then prints
 * two layer names.
 */
#:project ../src/Core.csproj
using Selvovan.Standoff.Core;

new MonoMessageBus();
EventPublisher.Subscribe<Shot>(Console.WriteLine);
EventPublisher.Publish(new Shot());
EventPublisher.Publish(new Shot());
Console.WriteLine(Layers.GetBulletOrDefaultLayerName() + " " + Layers.GetVisibilityObstructorOrDynamicOcclusionLayerName());

class Shot : BaseEvent { }
