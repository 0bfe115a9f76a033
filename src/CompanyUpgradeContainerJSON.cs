/*
 * Holds a list of upgrade entries plus one integer of points to subtract.
 */
using System.Collections.Generic;

public struct CompanyUpgradeContainerJSON
{
    public List<CompanyUpgradeJSON> upgrades;
    public int company_points_to_subtract;
}
