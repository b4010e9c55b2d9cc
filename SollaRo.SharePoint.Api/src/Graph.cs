/*
 * Declares a public class with no members beyond an empty parameterless constructor.
 */
namespace SollaRo.SharePoint.Api
{
    public class Graph
    {
        public Graph()
        {

        }
    }
}
