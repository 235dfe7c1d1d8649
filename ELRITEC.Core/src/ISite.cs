/*
 * Describes a listed site: business identity plus owner contact details, image, ranking figures
 * (page rank, raters, score), creation date, approval flag and its assigned categories.
 */
using System;
using System.Collections.Generic;

namespace ELRITEC.Core
{
   public interface ISite:IBussinessObj,IDisposable
    {
       string URL{get;set;}
       string Ip{get;set;}
        string FirstName{get;set;}
        string LastName{get;set;}
        string EMail { get; set; }

        string Image { get;set;}

        int PageRank { get;set;}
        int Raters { get; set; }
        float Score { get; set; }
        DateTime DateCreated { get; set; }

        bool Approved{get;set;}

        List<ICategory> Categories { get; set; }
    }
}
