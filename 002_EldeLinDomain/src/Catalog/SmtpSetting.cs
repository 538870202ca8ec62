/*
 * Holds host, port, sender address and password for reaching an SMTP server; the text fields may
 * be null.
 */
namespace EldeLin.Domain.Catalog;

public class SmtpSetting
{
    public byte Id { get; set; }
    public string? EmailHost { get; set; }
    public int Port { get; set; }
    public string? Password { get; set; }
    public string? Email { get; set; }
}
