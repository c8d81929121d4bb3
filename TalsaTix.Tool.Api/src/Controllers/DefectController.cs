/*
 * Serves HTTP endpoints for filled-in forms built from dynamic templates of a named type, covering
 * listing, fetching, saving, activating and deleting them. Each action forwards its route values
 * and body to the CRUD service and returns its answer unchanged. Save is the one action with logic
 * of its own, choosing insert or update from the form id.
 */
using System.Collections.Generic;
using System.Web.Http;
using TalsaTix.Tool.Abstractions.DynamicTemplate;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("Defect")]
    public class DefectController : ApiController
    {

        private readonly ITemplateService _dynamicTemplateService;
        /// <summary>
        /// Handles every form read and write in this controller; each action below delegates to it.
        /// </summary>
        private readonly IDynamicTemplateCrudService _dynamicTemplateCrudService;

        public DefectController(ITemplateService dynamicTemplateService,
                                IDynamicTemplateCrudService dynamicTemplateCrudService)
        {
            _dynamicTemplateService = dynamicTemplateService;
            _dynamicTemplateCrudService = dynamicTemplateCrudService;
        }

        [Route("{templateTypeName}")]
        [HttpPost]
        public IEnumerable<DynamicTemplateDetail> GetAllTemplateWithTypeName(string templateTypeName)
        {
            return _dynamicTemplateCrudService.GetAllTemplateWithTypeName(templateTypeName);
        }

        [Route("TemplateJson/{projectId}/{templateTypeName}")]
        [HttpPost]
        public DynamicTemplateJson GetTemplateJson(long projectId, string templateTypeName)
        {
            return _dynamicTemplateCrudService.GetTemplateJson(projectId, templateTypeName);
        }

        [Route("save/{templateTypeName}/{templateId}/{templateFormId}/{userName}")]
        [HttpPost]
        public bool Save(object templateData, string templateTypeName, long templateId, long templateFormId, string userName)
        {
            // A templateFormId of 0 means the form has no stored record yet, so the data is saved
            // as new under the template; any non-zero id, e.g. 42, updates that form instead.
            if (templateFormId == 0)
                return _dynamicTemplateCrudService.Save(templateData, templateTypeName, templateId, userName);
            // Update takes templateId before templateTypeName, the reverse of Save's order, and
            // adds templateFormId last, so keep each argument list as it stands when editing.
            return _dynamicTemplateCrudService.Update(templateData, templateId, templateTypeName, userName, templateFormId);
        }

        [Route("activeInactiveTemplate/{templateFormId}/{isActive}")]
        [HttpPost]
        public bool ActiveOrInActive(long templateFormId, bool isActive)
        {
            return _dynamicTemplateCrudService.ActiveOrInActive(templateFormId, isActive);
        }

        [Route("delete/{templateFormId}")]
        [HttpPost]
        public bool Delete(long templateFormId)
        {
            return _dynamicTemplateCrudService.Delete(templateFormId);
        }

        [Route("getAll/{projectId}/{templateTypeName}")]
        [HttpPost]
        public IEnumerable<TemplateDataResponse> GetAll(long projectId, string templateTypeName)
        {
            return _dynamicTemplateCrudService.GetAll(projectId, templateTypeName);
        }

        [Route("get")]
        [HttpPost]
        public TemplateEditResponse Get(TemplateEditRequest request)
        {
            return _dynamicTemplateCrudService.Get(request);
        }

        [Route("getMaxTemplateFormId")]
        [HttpGet]
        public long GetMaxTemplateFormId()
        {
            return _dynamicTemplateCrudService.GetMaxTemplateFormId();
        }

        [Route("getTemplateType/{templateTypeName}")]
        [HttpPost]
        public string GetTemplateType(string templateTypeName)
        {
            return _dynamicTemplateCrudService.GetTemplateType(templateTypeName);
        }

        [Route("validateDuplicateTemplateAutoFormId/{templateAutoFormId}")]
        [HttpPost]
        public bool ValidateDuplicateTemplateAutoFormId(string templateAutoFormId)
        {
            // The result is the service's answer for this auto form id string; the controller adds
            // no checks of its own.
            return _dynamicTemplateCrudService.ValidateDuplicateTemplateAutoFormId(templateAutoFormId);
        }
    }
}
