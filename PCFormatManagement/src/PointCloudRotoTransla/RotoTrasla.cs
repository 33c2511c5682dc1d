/*
 * Holds pairs of matched points in JoinPtData objects, each with an origin point, a destination
 * point and a weight. RotoTrasla averages the weighted difference in z across the pairs.
 */
using System;
using System.Linq;

namespace PointCloudRotoTransla
{
    // carica il link in questione
    public class JoinPtData
    {
        /// <summary>
        /// Identifier set by the caller; the constructor starts it at 0.
        /// </summary>
        public int _id; // used to find/delete

        public double _weight;
        public double _orx; public double _ory; public double _orz; // xor,yor,zor
        public double _dex; public double _dey; public double _dez; // xde,yde,zde
        public double _dix; public double _diy; public double _diz; // xdi,ydi,zdi

        public JoinPtData()
        {
            _id = 0;

            _diz = 0;
            _diy = 0;
            _dix = 0;
            _dez = 0;
            _dey = 0;
            _dex = 0;
            _orz = 0;
            _ory = 0;
            _orx = 0;
            // Weight defaults to 1, so pairs whose weight is never set count equally in the
            // average.
            _weight = 1;
        }
    }

    public class RotoTrasla
    {

        public RotoTrasla()
        {

        }

        /// <summary>
        /// Returns sum(w*dez)/sum(w) minus sum(w*orz)/sum(w), the weighted mean z shift from origin
        /// to destination. For weights 1 and 3, orz 10 and 10, dez 12 and 14: 54/4 - 40/4 = 3.5. An
        /// empty list returns 0. Every element must be a JoinPtData, or the cast throws.
        /// </summary>
        public double GetMeanWeightedTransla_z(System.Collections.ArrayList ptlist)
        {
            
                // per ogni punto faccio la media ponderata delle traslazioni 

                double weighted_z = 0;

                if (ptlist.Count > 0)
                {

                    double weighted_original_z = 0;

                    double weight;
                    double sum_weight = 0;

                    int k;

                    for (k = 0; k < ptlist.Count; k++)
                    {
                        JoinPtData temp = (JoinPtData)ptlist[k];
                        weight = temp._weight;
                        sum_weight += weight;

                        // dalle quote totali di da e orig

                        weighted_original_z += (temp._orz * weight);
                        weighted_z += (temp._dez * weight);
                    }

                    // If the weights sum to zero, these divisions produce NaN or infinity instead
                    // of throwing.
                    weighted_z /= sum_weight;
                    weighted_z = weighted_z - (weighted_original_z / sum_weight);

                }
             
            return weighted_z;
        }



       

    }
}
