// Engine stand-in for UnityEngine: placeholder until the engine types land.
namespace UnityEngine
{
}
