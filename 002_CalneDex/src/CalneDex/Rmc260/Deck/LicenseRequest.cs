/*
 * A plain mutable container with no validation or logic, so callers read and write its properties
 * freely and nothing here keeps the values consistent.
 */
using Resources;

namespace CalneDex.Rmc260.Deck;

public sealed class LicenseRequest
{
    /// <summary>
    /// Kind and Lang start from their own StringTable calls, separate from the one shared by the
    /// contact and company fields below.
    /// </summary>
    public string Kind { get; set; } = StringTable.IM();
    public string Lang { get; set; } = StringTable.Str5();
    /// <summary>
    /// Nothing limits Seats, so zero or negative counts are kept as set.
    /// </summary>
    public int Seats { get; set; } = 3;

    public string FirstName { get; set; } = StringTable.Str3();
    public string LastName { get; set; } = StringTable.Str3();
    public string Email { get; set; } = StringTable.Str3();
    public string Phone { get; set; } = StringTable.Str3();
    public string Street { get; set; } = StringTable.Str3();
    public string Zip { get; set; } = StringTable.Str3();
    public string City { get; set; } = StringTable.Str3();
    public string Country { get; set; } = StringTable.Str3();
    public string FirmName { get; set; } = StringTable.Str3();
    public string Ico { get; set; } = StringTable.Str3();
    public string Dic { get; set; } = StringTable.Str3();
    public string IcDph { get; set; } = StringTable.Str3();
    /// <summary>
    /// VatPayer starts false and is stored apart from the tax number fields, so setting one never
    /// changes the others.
    /// </summary>
    public bool VatPayer { get; set; }
    public string FirmEmail { get; set; } = StringTable.Str3();
    public string FirmPhone { get; set; } = StringTable.Str3();
    public string PersonRole { get; set; } = StringTable.Str3();
}
