/*
 * Entity recording one error: a message plus the exception's message, type name and stack trace as
 * text, keyed by a long Id.
 */
using TalsaTix.Tool.Abstractions.Entities;
using System.ComponentModel.DataAnnotations;
namespace TalsaTix.Tool.Abstractions.Entities
{
    public class ErrorInfo:BaseEntity
    { 
        [Key]
        public long Id { get; set; }
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionType { get; set; }
        public string StackTrace { get; set; }
    }
}
