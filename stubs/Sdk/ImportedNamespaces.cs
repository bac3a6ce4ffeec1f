// Stand-in for the libraries that src/ only imports (DOTween, SmartFox, Unitoys, Tower, Mmo.Common, TicTacToe network): one empty type per namespace.
namespace DG.Tweening
{
    internal static class DOTweenPlaceholder
    {
    }
}

namespace sfs2x.client.requests
{
    internal static class SmartFoxRequestsPlaceholder
    {
    }
}

namespace Uzi.Unitoys.Networking
{
    internal static class UnitoysNetworkingPlaceholder
    {
    }
}

namespace Tower
{
    internal static class TowerPlaceholder
    {
    }
}

namespace Mmo.Common.Utils
{
    internal static class MmoCommonUtilsPlaceholder
    {
    }
}

namespace TicTacToeNetworkCommon.Gen
{
    internal static class TicTacToeGenPlaceholder
    {
    }
}
