using Brimeto.AuthAPI;
using TordeLin;
using System.Reflection;

namespace Brimeto.Ribbon.Allazo;
//the transaction mode annotation is not mandatory (we could set it programatically)
//only an execute method is mandatory
//if we use Transaction or SubTransaction we must set the parameter to Manual
//  in order to commit (or rollback) later on

[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
public class Command : AbstractCommand<AllazoModel, DialogBox>
{
    /// <summary>
    /// Ties the licence check to the product name "Allazo" and to this assembly.
    /// </summary>
    public override LeaseManager GetAppInfo()
    {
        // The third argument is an RSA public key written as a JSON Web Key, with exponent, key
        // id, key type and modulus fields; its inner quotes must stay escaped.
        return AuthAPI.UserStatus.Status.LeaseManagerFromAssembly("Allazo",
            Assembly.GetExecutingAssembly(),
            "{\"e\":\"AQAB\",\"kid\":\"<PRODUCT_KEY_ID>\",\"kty\":\"RSA\",\"n\":\"tVZoAydWGfg-JZKhLku_BmNPSpe8LG5AOqfvBCDqo5Z4xyyeqsra6nLUxjHDnOaG0Ogf4_9fSo3ek2JEJLdF4BU6ClO_WV_-mVGqMP5SCghKevxRZydnzUyYpFhE4iuSXWuTXdkkH9JxtbjrUbwUZ8Q1OytdhkX2TnIVJ7gP6GwwYXIKjHCue8Li9Z-JTe25glq6trSoXkaDUe43p8D8yf9SOy0RqUF0xj4kuQV9-U5zAVvCDzGv1UDTaDxXKR81OGbY8rA-yj3TxjNeicFiKrPePd2Aj2Wk0JPxrGCnVEDihUqouH__E5ixfkhg6vRe9AXN0mczCYYtr1KDjZwuZWI9oG-EUplnZh2o3GQCpVfogY9PNStnd5AUPkEM1MgTq1ismLGAaT-bn5s9hv8FpkkKh5TCRp_veqM5zPcOouH7XfWricnT7vUT674LywAMMR2vQeSzRVTPryH9ienFNNMUVO0U7rKsROcnBvd817fXsdLeYFlfvDLttBb1qxVC8JnvHGeKAY_kDoiSgwGVhpdwsp-zFRIsDEQL1twID47_uRC3oH-wSzQ1IJ88pD9XCf5DjgRyaTYJ2qPEIWZsF2RFXG4IEfeBJo59HbHLwxz-cucAmrMZ73a9SZ2qA1ZeIeCHPbwLJMZ4NYhqt9-gTrnsOZ2ivE7BehnHY5AUZek\"}", true);
    }
}
