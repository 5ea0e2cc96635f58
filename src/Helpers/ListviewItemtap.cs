namespace NRIApp.Helpers
{
    /// <summary>The same behaviour as NRIApp.Behaviors.ListviewItemtap, under the name some pages use.</summary>
    public class ListviewItemtap : NRIApp.Behaviors.ListviewItemtap
    {
    }
}
