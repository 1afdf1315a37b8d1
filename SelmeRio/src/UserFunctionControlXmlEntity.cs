/*
 * Layout type with only the common control attributes. Its own runtime type is the layout type
 * that UserFunctionViewModelMapper declares.
 */
namespace SelmeRio
{
    using DtmIntegration.XmlEntities;

    public class UserFunctionControlXmlEntity : FdtControlInfo
    {
        public UserFunctionControlXmlEntity()
        {
        }
    }
}
