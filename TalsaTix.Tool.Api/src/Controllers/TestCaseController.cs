using System;
using System.Collections.Generic;

using System.Web.Http;

using TalsaTix.Tool.Abstractions.DynamicTemplate;
using Newtonsoft.Json;
using TalsaTix.Tool.Bootstrapper;
using TalsaTix.Tool.Api.Filters;

namespace TalsaTix.Tool.Api.Controllers
{
    /// <summary>
    /// All routes sit under "TestCase"; TestDataController offers the same actions under
    /// "TestData".
    /// </summary>
    [RoutePrefix ("TestCase")]
    public class TestCaseController : ApiController
    {
        private readonly ITemplateService _dynamicTemplateService;
        private readonly IDynamicTemplateCrudService _dynamicTemplateCrudService;

        public TestCaseController (ITemplateService dynamicTemplateService,IDynamicTemplateCrudService dynamicTemplateCrudService)
        {
            _dynamicTemplateService = dynamicTemplateService;
            _dynamicTemplateCrudService = dynamicTemplateCrudService;
        }
        /// <Description>
        /// func for retrieve the Testcase List based on TemplateTypeName
        /// </Description>
        /// <param name="templateTypeName">TemplateTypeName(TestCase)</param>
        /// <returns>Returns the list of testcases in DynamicTemplateDetail,after successfully executing.If any exception occurs, returns null.</returns>
        [Route ("{templateTypeName}")]
        [HttpPost]
        public IEnumerable<DynamicTemplateDetail> GetAllTemplateWithTypeName(string templateTypeName)
        {
            // Only reads data but is routed as POST; the type name comes from the URL, not the
            // body.
            return _dynamicTemplateCrudService.GetAllTemplateWithTypeName(templateTypeName);
        }
       
         /// <Description>
        /// func for saving/update the Test Case
        /// </Description>
        /// <param name="templateData">templateData</param>
        /// <param name="templateTypeName">TemplateTypeName(TestCase)</param>
        /// <param name="templateId">TemplateId(auto generated)</param>
        /// <param name="templateFormId">TemplateFormId(unique id for each test case)</param>
        /// <param name="userName">username</param>
        /// <returns>Returns true while successfully saving/update TestCase.If any exception occurs, returns false.</returns>
        [Route ("save/{templateTypeName}/{templateId}/{templateFormId}/{userName}")]
        [HttpPost]
        public bool Save(object templateData, string templateTypeName, long templateId, long templateFormId, string userName)
        {
            // A templateFormId of 0 means a new record and goes to Save; any other value updates
            // that form. Update takes templateId and templateTypeName in the opposite order to
            // Save, and userName comes from the route, not from the signed-in user.
            if(templateFormId==0)
            return _dynamicTemplateCrudService.Save(templateData, templateTypeName, templateId, userName);
            else
            return _dynamicTemplateCrudService.Update(templateData, templateId, templateTypeName, userName, templateFormId);
        }

        /// <Description>
        /// func for retrieve the TestCase List based on Project Id and templateTypeName
        /// </Description>
        /// <param name="projectId">ProjectId</param>
        /// <param name="templateTypeName">TemplateTypeName(TestCase)</param>
        /// <returns>Returns the TestCase List in Controls format, after successfully executing.If any exception occurs, returns Null.</returns>
        [Route("TemplateJson/{projectId}/{templateTypeName}")]
        [HttpPost]
        public DynamicTemplateJson GetTemplateJson(long projectId, string templateTypeName)
        {
            // Both values are bound from the route, so projectId must parse as a long.
            return _dynamicTemplateCrudService.GetTemplateJson(projectId, templateTypeName);
        }      
        /// <Description>
        /// func for changing the Active/InActive of TestCase based on templateFormId and Boolean Value
        /// </Description>
        /// <param name="templateFormId">templateFormId(unique id for each testcase)</param>
        /// <param name="isActive">isActive=false for InActive and else Active</param>
        /// <returns>Returns True while successfully changing the Active/InActive of TestCase,else if any exception occurs returns false.</returns>
        [Route ("activeInactiveTemplate/{templateFormId}/{isActive}")]
        [HttpPost]
        public bool ActiveOrInActive(long templateFormId, bool isActive)
        {
            // isActive is bound from the route segment and must parse as a boolean, such as "true"
            // or "false".
            return _dynamicTemplateCrudService.ActiveOrInActive(templateFormId, isActive);
        }
        
        /// <Description>
        /// func for deleting the Test Case
        /// </Description>
        /// <param name="templateFormId">templateFormId(unique id for each test case)</param>
        /// <returns>Returns True while changing the Status of testcase to Deleted, else if any exception occurs returns false.</returns>
        [Route ("delete/{templateFormId}")]
        [HttpPost]
        public bool Delete(long templateFormId)
        {
            // The service result is returned as is, so false still comes back as a normal response
            // with body false.
            return _dynamicTemplateCrudService.Delete(templateFormId);
        }
        
        /// <Description>
        /// func for retrieve the TestCase List based on ProjectId and templateTypeName
        /// </Description>
        /// <param name="projectId">ProjectId</param>
        /// <param name="templateTypeName">TemplateTypeName(TestCase)</param>
        /// <returns>Returns the list of testcases in TemplateDataResponse after successfully executing.If any exception occurs, returns null.</returns>
        [Route("getAll/{projectId}/{templateTypeName}")]
        [HttpPost]
        public IEnumerable<TemplateDataResponse> GetAll(long projectId, string templateTypeName)
        {
            // Reads only but is routed as POST, like the other list actions here.
            return _dynamicTemplateCrudService.GetAll(projectId,templateTypeName);
        }
        
        /// <Description>
        /// func for retrieve the TestCase List to edit
        /// </Description>
        /// <param name="request">TemplateId,Uniqueformid</param>
        /// <returns>Returns the TestCase List if templateformid exists,after successfully executing, else throws error.</returns>
        [Route("get")]
        [HttpPost]
        public TemplateEditResponse Get(TemplateEditRequest request)
        {
            // The request object is read from the POST body, not the URL.
            return _dynamicTemplateCrudService.Get(request);
        }

        [Route("getMaxTemplateFormId")]
        [HttpGet]
        public Int64 GetMaxTemplateFormId()
        {
            // The only GET action here; it takes no parameters.
            return _dynamicTemplateCrudService.GetMaxTemplateFormId();
        }

        [Route("getTemplateType/{templateTypeName}")]
        [HttpPost]
        public string GetTemplateType(string templateTypeName)
        {
            // The type comes back as a plain string serialized as JSON.
            return _dynamicTemplateCrudService.GetTemplateType(templateTypeName);
        }

        [Route("validateDuplicateTemplateAutoFormId/{templateAutoFormId}")]
        [HttpPost]
        public bool ValidateDuplicateTemplateAutoFormId(string templateAutoFormId)
        {
            // The auto form id is taken as a string, unlike the numeric templateFormId.
            return _dynamicTemplateCrudService.ValidateDuplicateTemplateAutoFormId(templateAutoFormId);
        }
    }
}
