// Stand-in for the SmoothMoves bone animation plug-in: how a newly played clip treats the
// running one (BoneAnimation has a single layer, so both stop it).
namespace SmoothMoves
{
    public enum PlayMode
    {
        StopSameLayer,
        StopAll
    }
}
