/*
 * A pass-through layer over In_detailDAL: each method creates a new In_detailDAL, calls the member
 * of the same name with the same arguments and returns its result unchanged. No state is kept
 * between calls, so the class needs no setup and its methods can be called in any order. There is
 * no try/catch here, so any exception from the data layer reaches the caller as is.
 */
using BusinessLogic.Mobile.Entity;
using BusinessLogic.Mobile.DataAccess;

namespace BusinessLogic.Mobile.PT980BLL
{
    public class In_detailObjs
    {
        public In_detailObjs()
        {
        }
        /// <summary>
        /// Returns the ArrayList that In_detailDAL.Read produces; its elements are typed as object,
        /// so the caller must cast them.
        /// </summary>
        public System.Collections.ArrayList Read()
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.Read();
        }
        /// <summary>
        /// A fresh In_detailDAL on every call means any work its constructor does is repeated each
        /// time.
        /// </summary>
        public bool Insert(In_detailEntity  entity)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.Insert(entity);
        }
        public bool Delete(string ID)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.Delete(ID);
        }
        public bool Update(In_detailEntity entity)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.Update(entity);

        }
        public int FindRecoder(string szFindString)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.FindRecoder(szFindString);
        }
        /// <summary>
        /// The offset and length are passed straight through, so they are in whatever units
        /// In_detailDAL uses.
        /// </summary>
        public int FindSortRecoder(string szFindString, int nStarOffset, int nFindLen)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.FindSortRecoder(szFindString, nStarOffset, nFindLen);

        }
        public In_detailEntity GetRecordById(string ID)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.GetRecordById(ID);
        }
        public In_detailEntity GetRecordByIndex(int index)
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.GetRecordByIndex(index);

        }
        public int GetCount()
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.GetCount();
        }
        public bool IsExsit()
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            return in_detailDAL.IsExsit();
        }
        /// <summary>
        /// Nothing is cached in this class, so a call after DeleteFile again works through a new
        /// In_detailDAL.
        /// </summary>
        public void DeleteFile()
        {
            In_detailDAL in_detailDAL = new In_detailDAL();
            in_detailDAL.DeleteFile();
        }
    }
}
