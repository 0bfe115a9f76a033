/*
 * Holds a list of reported problems, which starts empty.
 */
using System.Collections.Generic;

public class ReportProblemData
{
    public List<Problem> reportedProblems = new List<Problem>();
}
