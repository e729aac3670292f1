/*
 * Steps of a production cycle, reported through ObjectProducerEvent.
 */
namespace Belmera.Game.LevelObject.Components.Producer.ObjectProducer
{
    public enum ObjectProducerEventType
    {
        ProductionStarted,
        DescribeStart,
        DescribeEnd,
        ProgressChanged
    }
}
