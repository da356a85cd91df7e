/*
 * A Json.NET contract resolver with no overrides, so it resolves exactly as
 * DefaultContractResolver does.
 */
#region

using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

#endregion

public class PrivateContractResovler : DefaultContractResolver
{
    public PrivateContractResovler()
    {
    }
}
