/*
 * Serves the template catalogue: listing, fetching, saving, publishing, activating and deleting
 * dynamic templates, plus template types, default templates and data from a described database.
 * Every action passes through to the injected template service; SaveTemplate alone branches,
 * inserting or updating by id. The class carries Web API's AllowAnonymous, so its actions skip any
 * Authorize filter.
 */
using System.Collections.Generic;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Api.Controllers
{
    [System.Web.Http.AllowAnonymous]
    [RoutePrefix("Template")]
    public class TemplateController : ApiController
    {
        private readonly ITemplateService _manageTemplateService;

        public TemplateController(ITemplateService manageTemplateService)
        {
            _manageTemplateService = manageTemplateService;
        }

        [Route("")]
        [HttpGet]
        public IEnumerable<DynamicTemplateDetail> GetAllTemplates()
        {
            return _manageTemplateService.GetAllTemplates();
        }

        [Route("TemplateJson/{templateId}")]
        [HttpGet]
        public DynamicTemplateDetail GetTemplateJson(long templateId)
        {
            return _manageTemplateService.GetTemplateJson(templateId); 
        }

        [Route("activeInactiveTemplate")]
        [HttpPost]
        public MessageInfo ActiveOrInActiveTemplate(List<KeyValuePair<long,bool>> tempDetails)
        {
            return _manageTemplateService.ActiveOrInActiveTemplate(tempDetails);
        }

        [Route("save")]
        [HttpPost]
        public MessageInfo SaveTemplate(DynamicTemplateDetail templateDetail)
        {
            // A TemplateId of 0 means the template is new, so SaveTemplate runs; any other id,
            // e.g. 12, goes to UpdateTemplate.
            return templateDetail.TemplateId == 0 ? _manageTemplateService.SaveTemplate(templateDetail) : _manageTemplateService.UpdateTemplate(templateDetail);
        }

        [Route("getAllMasterTemplateType")]
        [HttpGet]
        public IEnumerable<MasterTemplateType> GetAllMasterTemplateType()
        {
            return _manageTemplateService.GetAllMasterTemplateType();
        }

        [Route("publish/{templateId}")]
        [HttpPost]
        public bool PublishTemplate(long templateId)
        {
            return _manageTemplateService.PublishTemplate(templateId);
        }

        [Route("delete")]
        [HttpPost]
        public MessageInfo DeleteTemplate(List<long> tempDetails)
        {
            return _manageTemplateService.DeleteTemplate(tempDetails);
        }

        [Route("getAllDatabaseData")]
        [Filters.AllowAnonymous]
        [HttpPost]
        public TemplateDatabaseResult GetAllDatabaseData(DatabaseDetail dbDetail)
        {
            return _manageTemplateService.GetAllDatabaseData(dbDetail);
        }

        [Route("getDefaultTemplate/{templateTypeId}")]
        [HttpGet]
        public MessageInfo GetDefaultTemplate(int templateTypeId)
        {
            // templateTypeId is an int here, while template ids elsewhere in this controller are
            // long.
            return _manageTemplateService.GetDefaultTemplate(templateTypeId);
        }

        [Route("getTemplateDetails/{templateId}")]
        [HttpGet]
        public IEnumerable<DynamicTemplateDetail> GetTemplateDetails(long templateId)
        {
            return _manageTemplateService.GetTemplateDetails(templateId);
        }
    }
}
