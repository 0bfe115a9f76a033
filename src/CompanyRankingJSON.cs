/*
 * Pairs a ladder of company results with the current company's own entry.
 */
using System.Collections.Generic;

public class CompanyRankingJSON
{
	public List<CompanyResultJSON> ladder { get; set; }

	public CurrentCompanyResultJSON current_company { get; set; }
}
