// Stand-in for Unity's job system (Unity.Jobs) and navigation package (Unity.AI.Navigation):
// a scheduled job runs when it is completed; there is no navigation here, a bake is only counted.
namespace Unity.Jobs
{
    public interface IJob
    {
        void Execute();
    }

    public struct JobHandle
    {
        internal IJob job;

        public void Complete()
        {
            job?.Execute();
            job = null;
        }
    }

    public static class IJobExtensions
    {
        public static JobHandle Schedule<T>(this T job) where T : struct, IJob
        {
            return new JobHandle { job = job };
        }
    }
}

namespace Unity.AI.Navigation
{
    public class NavMeshSurface : UnityEngine.Behaviour
    {
        public int bakes;

        public void BuildNavMesh()
        {
            bakes++;
        }
    }
}
