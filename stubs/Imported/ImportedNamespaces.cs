// Stand-in for namespaces the game only imports: Vectrosity, UnityQuery, UnityEngine.XR.WSA, UnityEngine.Analytics, UnityEngine.Services.Analytics.
// An empty namespace is not visible from another assembly, so each holds one internal placeholder.

namespace Vectrosity
{
    /// <summary>
    /// Makes the namespace exist.
    /// </summary>
    internal static class VectrosityNamespacePlaceholder
    {
    }
}

namespace UnityQuery
{
    /// <summary>
    /// Makes the namespace exist.
    /// </summary>
    internal static class UnityQueryNamespacePlaceholder
    {
    }
}

namespace UnityEngine.XR.WSA
{
    /// <summary>
    /// Makes the namespace exist.
    /// </summary>
    internal static class XrWsaNamespacePlaceholder
    {
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Makes the namespace exist.
    /// </summary>
    internal static class AnalyticsNamespacePlaceholder
    {
    }
}

namespace UnityEngine.Services.Analytics
{
    /// <summary>
    /// Makes the namespace exist.
    /// </summary>
    internal static class ServicesAnalyticsNamespacePlaceholder
    {
    }
}
