/*
 * Reply to CsKnapsackOrdersHistory that holds the order list. Nothing sets orders by default, so
 * it stays null when the reply has no orders key.
 */
using System.Collections.Generic;using Mmo;using TicTacToeNetworkCommon.Gen;
public class ScKnapsackOrdersHistory : BasedProtoMsg
{

    private List<PsKnapsackOrder> _orders;

    public List<PsKnapsackOrder> orders
    {
        get {
            return this._orders;
        }
        set {
            this._orders = value;
        }
    }

}
